// Stand-in for the phone: a console that starts the app's MainLauncher activity, prints each screen and
// takes the device's commands (see README), typed or piped, one a line.
// Start: dotnet run --project stubs/Device -- [--storage DIR]
using System;
using System.Reflection;

var storage = args.Length == 2 && args[0] == "--storage" ? args[1] : "device-storage";
var device = new Android.Device(storage);
device.Said += message => Console.WriteLine("* " + message);

device.Launch(Assembly.Load("TimeKeeping.AndroidApp"));

var running = true;
while (running)
{
    device.WaitUntilQuiet(500);
    Console.Write(device.Screen());
    Console.Write("> ");
    var line = Console.ReadLine();
    if (line == null)
    {
        device.Quit();
        break;
    }
    if (Console.IsInputRedirected)
    {
        Console.WriteLine(line);
    }
    try
    {
        running = device.Run(line);
    }
    catch (Exception ex)
    {
        Console.WriteLine("* Error: " + ex.Message);
    }
}
