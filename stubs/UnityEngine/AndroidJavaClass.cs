// Stand-in for Unity's AndroidJavaClass: a Java class by name, whose static fields are Java objects.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
