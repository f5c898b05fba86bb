// Stand-in of the Unity engine written for this project: the Java bridge. There is no Java VM off
// Android: static fields read as default (so no activity is found) and calls do nothing.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return default(FieldType);
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
