// Stand-in for the old UnityScript runtime's parseInt, which playerControl calls.
namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static int parseInt(string value)
        {
            return int.Parse(value);
        }
    }
}
