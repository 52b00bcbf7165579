// Stand-in for Unity's AndroidJavaObject, here the Android activity: Call logs the method and its
// arguments through Debug.Log and does nothing else.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string javaName;

        internal AndroidJavaObject(string javaName)
        {
            this.javaName = javaName;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android: " + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T GetStatic<T>(string fieldName)
        {
            object field = new AndroidJavaObject(javaName + "." + fieldName);
            return field is T value ? value : default(T);
        }
    }
}
