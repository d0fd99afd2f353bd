using System.Diagnostics;
using System.Text.RegularExpressions;
using BelnoVio.Application;
using PhoneHost;

/// <summary>
/// Starts the app as the phone host does: as a user would, a host process fed with commands, or
/// in this process where a job can't be reached by a command.
/// </summary>
static class Host
{
    public static string NewDataFolder() => Directory.CreateTempSubdirectory("belnovio").FullName;

    /// <summary>
    /// What the host prints for the commands, run on a phone in the given language.
    /// </summary>
    public static string RunIn(string language, string dataFolder, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", [Path.Combine(AppContext.BaseDirectory, "PhoneHost.dll"), dataFolder])
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["LC_ALL"] = language;
        using var host = Process.Start(start)!;
        host.StandardInput.Write(string.Join("\n", commands.Append("")));
        host.StandardInput.Close();
        var output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        return output;
    }

    public static string Run(string dataFolder, params string[] commands) => RunIn("en_US.UTF-8", dataFolder, commands);

    /// <summary>
    /// The printed pages, one after each command, each with the device lines of the command after it.
    /// </summary>
    public static string[] Screens(string output) => Regex.Split(output, "(?m)^(?=== )").Where(s => s != "").ToArray();

    /// <summary>
    /// A phone in this process with the app's services, its window not opened.
    /// </summary>
    public static IServiceProvider AppServices(string dataFolder)
    {
        _ = new Phone(dataFolder);
        return MauiProgram.CreateMauiApp().Services;
    }

    public static Phone Start(string dataFolder)
    {
        var phone = new Phone(dataFolder);
        phone.Start();
        return phone;
    }

    /// <summary>
    /// The device lines that the action prints.
    /// </summary>
    public static string Printed(Action action)
    {
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
