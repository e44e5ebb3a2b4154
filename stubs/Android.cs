// Stand-in for Unity's bridge to Android (AndroidJavaClass, AndroidJavaObject) and for the pay SDK's
// Java half behind it. It answers through SendMessage to the object "LorbetraPay", as the Java side
// does: init reports the shop, notice and ad flags as "1", then the end of init; a pay request
// answers unpaid ("fail") unless a test's own call has set paid; exit quits. It never sends
// isShenHeBao.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // the pay SDK's answer: only a test sets it
        public static bool paid;

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();

        public void Call(string methodName, params object[] args)
        {
            GameObject pay = GameObject.Find("LorbetraPay");
            switch (methodName)
            {
                case "u3dToJava_initQuest":
                    pay.SendMessage("javaToU3d_isShowShop", "1");
                    pay.SendMessage("javaToU3d_isShowNotice", "1");
                    pay.SendMessage("javaToU3d_isShowAD", "1");
                    pay.SendMessage("javaToU3d_InitEnd");
                    break;
                case "u3dToJava_msg":
                    pay.SendMessage("javaToU3d_back", paid ? "success" : "fail");
                    break;
                case "u3dToJava_exit":
                    Application.Quit();
                    break;
                default:
                    Debug.Log("Android: " + methodName + " " + string.Join(" ", args));
                    break;
            }
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
