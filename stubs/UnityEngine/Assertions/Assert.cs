// Engine stand-in: the Assertions namespace, which the code imports without calling an assertion.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
