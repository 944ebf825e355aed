/*
 * Plugin entry point that keeps one static TapiLine. Init closes any existing line before building
 * one for the given handler, and Dispose closes it through Init(null).
 */
using MyPhonePlugins;

namespace _melvoVio
{
    [CRMPluginLoader]
    public class TapiPluginLoader
    {
        private static TapiLine _line;

        [CRMPluginInitializer]
        public static void Init(IMyPhoneCallHandler handler)
        {
            if (_line != null)
            {
                _line.Close();
                _line = null;
            }

            if (handler != null)
            {
                _line = new TapiLine(handler);
            }
        }

        [CRMPluginDispose]
        public static void Dispose()
        {
            Init(null);
        }
    }
}
