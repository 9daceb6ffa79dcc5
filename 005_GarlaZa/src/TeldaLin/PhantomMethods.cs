// Das sind Funktionen, die nicht verfügbar sind wenn Phantom nicht da ist,
// Client braucht diesen Teil nicht.
namespace TeldaLin
{
    internal static class PhantomMethods
    {
        /// <summary>
        /// Discards its message; nothing is written anywhere.
        /// </summary>
        public static void Log(string a) { }
    }
}
