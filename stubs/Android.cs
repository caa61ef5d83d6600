// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy).
// This is no Android device: each call prints the class, the method and its arguments; a call
// that returns an AndroidJavaObject returns a new stand-in object for that result, any other
// returns the type's default, save the external storage's path: the game's data folder here.
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            ConsoleHost.Print("Android new " + className + "(" + Join(args) + ")");
        }

        internal AndroidJavaObject(string className)
        {
            this.className = className;
        }

        static string Join(object[] args)
        {
            return string.Join(", ", args.Select(a => a == null ? "null" : a.ToString()));
        }

        T Result<T>(string call, object[] args)
        {
            ConsoleHost.Print("Android " + className + "." + call + "(" + Join(args) + ")");
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(className + "." + call + "()");
            }
            if (className == "android.os.Environment.getExternalStorageDirectory()" && call == "getAbsolutePath")
            {
                return (T)(object)Application.persistentDataPath;
            }
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Result<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Result<T>(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Result<object>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Result<T>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Result<T>(fieldName, new object[0]);
        }

        public override string ToString()
        {
            return className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    /// <summary>
    /// A C# object that stands for a Java interface.
    /// </summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        public override string ToString()
        {
            return javaInterface;
        }
    }
}
