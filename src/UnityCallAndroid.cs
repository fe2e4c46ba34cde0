using UnityEngine;

/// <summary>
/// unity调用android的com.unity3d.player包下的相关静态方法
/// </summary>
public class UnityCallAndroid
{

    /// <summary>
    /// 执行带返回值的静态方法
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="javaClassName">类名</param>
    /// <param name="methodName">调用的方法名</param>
    /// <param name="args">方法需要传递的参数</param>
    /// <returns>返回方法的返回值</returns>
    public static T CallStaticFunction<T>(string javaClassName, string methodName, params object[] args)
    {
        // The Java class handle is disposed after each call, so every call looks the class up
        // again.
        using (AndroidJavaClass clazz = new AndroidJavaClass(javaClassName))
        {
            return clazz.CallStatic<T>(methodName, args);
        }
    }

    /// <summary>
    /// 执行不带返回值的静态方法
    /// </summary>
    /// <param name="javaClassName">类名</param>
    /// <param name="methodName">调用的方法名</param>
    /// <param name="args">方法需要传递的参数</param>
    public static void CallStaticFunction(string javaClassName, string methodName, params object[] args)
    {
        using (AndroidJavaClass clazz = new AndroidJavaClass(javaClassName))
        {
            clazz.CallStatic(methodName, args);
        }
    }

    /// <summary>
    /// 获取类中静态变量的值
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="javaClassName">类名</param>
    /// <param name="fieldName">变量名称</param>
    /// <returns>返回变量的值</returns>
    public static T GetStaticVariable<T>(string javaClassName, string fieldName)
    {
        using (AndroidJavaClass clazz = new AndroidJavaClass(javaClassName))
        {
            return clazz.GetStatic<T>(fieldName);
        }
    }
}
