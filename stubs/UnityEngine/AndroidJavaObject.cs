// Stand-in for the channel's native SDK behind Unity's Java bridge (not the SDK's code): each call
// is written to Debug.Log with its arguments. DoLogin and DoPay are answered at once with a message
// to the GameObject named "MySDK", as the SDK's UnitySendMessage would.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // The answers of the calls that return a value.
        public static readonly Dictionary<string, object> settings = new Dictionary<string, object>
        {
            { "GetChanelID", "1001" },
            { "IsChannelHasExitDialog", true },
        };

        // Pay is answered unpaid unless a test sets this.
        public static bool paid;

        private readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Log(methodName, args);
            if (methodName == "DoLogin")
            {
                GameObject.Find("MySDK")?.SendMessage("OnLogin", "success|" + string.Join("|", args));
            }
            else if (methodName == "DoPay")
            {
                GameObject.Find("MySDK")?.SendMessage("OnPay", (paid ? "paid|" : "unpaid|") + args[1]);
            }
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Log(methodName, args);
            return (T)settings[methodName];
        }

        private void Log(string methodName, object[] args)
        {
            Debug.Log(className + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args, a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
        }
    }
}
