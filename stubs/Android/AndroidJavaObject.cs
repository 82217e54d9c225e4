// Stand-in for Unity's Android bridge (AndroidJavaClass/AndroidJavaObject) and the two Java classes the scripts
// name: com.unity3d.player.UnityPlayer.currentActivity, and com.xm.sdcard.GetSdcardNameUtil.getStoragePath, which
// answers the removable SD card's folder from the environment variable VR_PLAYER_SDCARD (null when it is unset).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (FieldType)(object)new AndroidJavaObject("android.app.Activity");
            throw new InvalidOperationException("No Java field " + className + "." + fieldName);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            if (className == "com.xm.sdcard.GetSdcardNameUtil" && methodName == "getStoragePath")
            {
                string path = Environment.GetEnvironmentVariable("VR_PLAYER_SDCARD");
                return (ReturnType)(object)(string.IsNullOrEmpty(path) ? null : path);
            }
            throw new InvalidOperationException("No Java method " + className + "." + methodName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
