/*
 * Declares a service contract exposing an attachment list, a text value and a coordinate pair,
 * plus asynchronous generic Post and Get calls returning Result<T>.
 */
using RennoRen.Model;

namespace RennoRen.Services;
public interface IBaseService
{
    List<CalretroAttchmentDB> Attach { get; }
    string Test { get; }
    double Lat { get; }
    double Lon { get; }

    void ChangeTest(string test);
    void CLearAttach();
    void AddAttach(CalretroAttchmentDB attch);
    void Delete(long id);
    void SetLoacation(double lat, double lon);
    /// <summary>
    /// The caller picks T, and param is typed object, so any payload compiles.
    /// </summary>
    Task<Result<T>> Post<T>(object param, string apiAddress);
    Task<Result<T>> Get<T>(string apiAddress);
}
