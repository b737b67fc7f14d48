/*
 * Bridges Unity to an Android Java activity: Start fetches the Java class and its static Instance
 * object, and the public methods call Java methods on them, logging any exception instead of
 * throwing it.
 */
using UnityEngine;

public class AndroidTester : MonoBehaviour
{
    AndroidJavaClass jc;
    AndroidJavaObject androidInstance;

    void Start()
    {
        // Any failure here is swallowed and leaves jc or androidInstance null; later calls then
        // throw inside their own try blocks and only log, and GetSum returns 0.
        try
        {
            jc = new AndroidJavaClass("com.dratedex.civbuilding.MainActivity");
            androidInstance = jc.GetStatic<AndroidJavaObject>("Instance");
        }
        catch (System.Exception) { }
    }

    public void MakeToast()
    {
        try
        {
            androidInstance.Call("SayHi", "hello unity");
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    public int GetSum()
    {
        try
        {
            int a = 90;
            int b = 90;
            a = androidInstance.Call<int>("GetSum", a, b);
            Debug.Log("计算结果:" + a);
            return a;
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
            return 0;
        }

    }

    public void UnitySendAndroid()
    {
        try
        {
            jc.CallStatic("SendUnity", "loveyou");
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    public void AndroidCallUnityMsg(string recvMsg)
    {
        Debug.Log(recvMsg);
    }
}
