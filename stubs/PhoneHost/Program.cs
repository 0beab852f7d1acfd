// Stand-in for the phone: runs the app and lets a person use it by typed commands.
// dotnet run --project stubs/PhoneHost [BASE_ADDRESS] [--data FOLDER]
using CitizenApi;
using PhoneHost;

Console.OutputEncoding = System.Text.Encoding.UTF8;
int data = Array.IndexOf(args, "--data");
string folder = data >= 0 && data + 1 < args.Length ? args[data + 1] : Path.Combine(Path.GetTempPath(), "RennoRen-phone");
string address = args.Where((a, i) => i != data && i != data + 1).FirstOrDefault();
if (address == null)
{
    CitizenApiServer server = await CitizenApiServer.StartAsync();
    address = server.BaseAddress;
    Console.WriteLine($"citizen API stand-in at {address}");
}
Console.WriteLine($"app data in {folder}");

var phone = new Phone(address, folder, Console.Out);
phone.Start();
Console.Write(phone.Show());
while (Console.ReadLine() is string line && phone.Command(line)) { }
