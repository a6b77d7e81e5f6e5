// Stand-in for the obfuscator's runtime: the program's hidden-string store and the runtime start.
// The store decodes nothing: it hands back the id it is given, as decimal text.
namespace anK6gdQT3P1rt1GhgZ
{
    public static class ekku4eSNqaMYWALAtW
    {
        public static string dLJrLbn7q(int id)
        {
            return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

namespace qarGcIDevvvbm9pohu
{
    public static class yUjLw21ittjPRxTl5l
    {
        // The obfuscator's runtime start: nothing to start here.
        public static void bCGXqpEzYhm7m()
        {
        }
    }
}
