// The start of the program here: the phone host, a console program standing in for the phone that
// runs the app. Usage: dotnet run --project stubs/PhoneHost -- [DATA_FOLDER], then one command a
// line on standard input (see Phone.Usage); the shown page prints after each.
using PhoneHost;

var dataFolder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BelnoVio");
var phone = new Phone(dataFolder);
phone.Start();
Console.Write(phone.Screen());
while (Console.ReadLine() is string line)
{
    phone.Execute(line);
    Console.Write(phone.Screen());
}
phone.Sleep();
