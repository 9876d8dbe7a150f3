// Stand-in for the POS front's start: hands the plug-in its context, loads it, and unloads it on Enter; see README.
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Resto.Front.Api;

namespace FrontHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var front = new Front();
            front.InitializePluginContext();

            IFrontPlugin plugin;
            try
            {
                plugin = CreatePlugin();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("The plug-in could not start: " + ex.GetType().Name + ": " + ex.Message);
                if (Type.GetType("Mono.Runtime") != null)
                {
                    Console.Error.WriteLine("Under Mono this is expected: the plug-in starts a WPF dispatcher, and PresentationFramework is missing here.");
                }
                return 1;
            }

            if (front.ShutdownRequested)
            {
                Console.Error.WriteLine("The plug-in asked the front to stop: " + front.ShutdownReason);
                plugin.Dispose();
                return 1;
            }

            Console.WriteLine("Plug-in started.");
            Console.WriteLine("Order edit screen buttons:");
            foreach (var button in front.OrderEditButtons)
            {
                Console.WriteLine("  " + button.Caption);
            }
            Console.WriteLine("Plug-ins menu buttons:");
            foreach (var button in front.PluginsMenuButtons)
            {
                Console.WriteLine("  " + button.Caption);
            }
            Console.WriteLine("Payment systems:");
            foreach (var type in front.PaymentTypes.Where(a => a.Processor != null))
            {
                Console.WriteLine("  " + type.Name + " (key " + type.Processor.PaymentSystemKey + ", payment type " + type.Id + ")");
            }

            Console.WriteLine("Press Enter to stop.");
            Console.ReadLine();

            plugin.Dispose();
            Console.WriteLine("Plug-in stopped.");
            return 0;
        }

        // Kept apart so that a plug-in type that cannot load fails here, inside Main's try.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IFrontPlugin CreatePlugin()
        {
            return new Resto.Front.Api.ManzanaPlugin.ManzanaPlugin();
        }
    }
}
