using System.Text.RegularExpressions;
using CitizenApi;
using PhoneHost;
using RennoRen.Data;
using RennoRen.Model;
using RennoRen.Services;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RennoRen.Tests;

/// <summary>
/// A fresh phone data folder and a citizen API stand-in in this process; the phone is driven with
/// the typed commands a person would use.
/// </summary>
public abstract class PhoneTest : IAsyncLifetime
{
    protected CitizenApiServer Server;
    protected Phone Phone;
    protected readonly StringWriter Output = new();
    protected readonly string Folder = Directory.CreateTempSubdirectory("rennoren-phone").FullName;

    public async Task InitializeAsync() => Server = await CitizenApiServer.StartAsync();
    public Task DisposeAsync() => Server.StopAsync();

    /// <summary>
    /// The phone with its data folder set up; the app starts with Start.
    /// </summary>
    protected Phone NewPhone(string address = null) => Phone = new Phone(address ?? Server.BaseAddress, Folder, Output);

    protected void Start()
    {
        (Phone ?? NewPhone()).Start();
    }

    protected string Screen => Phone.Show();

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
            Phone.Command(command);
    }

    /// <summary>
    /// Taps the numbered element whose line on the screen holds this text.
    /// </summary>
    protected void Tap(string text, bool last = false)
    {
        var lines = Screen.Split('\n').Where(l => l.Contains(text) && l.TrimStart().StartsWith('['));
        Do($"tap {Number(last ? lines.Last() : lines.First())}");
    }

    protected string Number(string line) => Regex.Match(line, @"\[(\d+)\]").Groups[1].Value;

    protected string Input(string name) => Number(Screen.Split('\n').First(l => l.Contains($" {name}:")));

    protected void Type(string name, string text) => Do($"type {Input(name)} {text}");

    protected static T Wait<T>(Task<T> task) => task.GetAwaiter().GetResult();

    protected static CitizenDataBase Db => new();

    protected long PostToServer(string note, int groupId = 8) =>
        Wait(new BaseService().Post<MessageResult>(new Message { Note = note, GroupId = groupId, CompId = 130 }, "/message")).Data.TrackingId;

    protected void NewRequest(string subject, string note)
    {
        Tap("home_add1.png");
        Do($"choose {Input("pickSubject")} {subject}");
        Type("edtNote", note);
    }
}
