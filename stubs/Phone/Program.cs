// Command line of the phone stand-in:
//   Phone.exe <plug-in.dll>               loads the plug-in and reads commands from standard input
//   Phone.exe --configure [<plug-in.dll>] shows the Plugins Manager's settings pages
using System;
using System.IO;
using System.Windows.Forms;

namespace BRIVOLIA.PhoneStandIn
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Phone.exe <plug-in.dll> | Phone.exe --configure [<plug-in.dll>]");
                return 2;
            }
            Phone.RegisterInstallPath(AppDomain.CurrentDomain.BaseDirectory);
            if (args[0] == "--configure")
            {
                Application.EnableVisualStyles();
                Application.Run(new ConfigurationForm(args.Length > 1 ? args[1] : null));
                return 0;
            }

            Phone phone = new Phone();
            Type loader;
            try
            {
                loader = phone.Load(Path.GetFullPath(args[0]));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Cannot load plug-in: " + (ex.InnerException ?? ex).Message);
                return 1;
            }
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!phone.Execute(line))
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: " + ex.Message);
                }
            }
            phone.Unload(loader);
            return 0;
        }
    }
}
