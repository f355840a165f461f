// Part of the Unity engine stand-in: the Android Java bridge. A "Java class" is the C# type whose
// full name is the Java class name; its static members are reached by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        const BindingFlags StaticMembers = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        // The .NET object this Java object stands for, and the class its static members come from.
        internal object m_object;
        internal Type m_class;

        internal AndroidJavaObject(object obj)
        {
            m_object = obj;
            m_class = obj == null ? null : obj.GetType();
        }

        internal AndroidJavaObject()
        {
        }

        // Nothing is held on a Java side, so there is nothing to release.
        public void Dispose()
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return FromJava<ReturnType>(Invoke(methodName, args));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            FieldInfo field = m_class.GetField(fieldName, StaticMembers);
            if (field != null)
            {
                return FromJava<FieldType>(field.GetValue(null));
            }
            PropertyInfo property = m_class.GetProperty(fieldName, StaticMembers);
            if (property == null)
            {
                throw new Exception("java.lang.NoSuchFieldError: no static field " + fieldName + " in " + m_class.FullName);
            }
            return FromJava<FieldType>(property.GetValue(null));
        }

        object Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            foreach (MethodInfo method in m_class.GetMethods(StaticMembers))
            {
                object[] converted;
                if (method.Name == methodName && TryConvert(method.GetParameters(), args, out converted))
                {
                    try
                    {
                        return method.Invoke(null, converted);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            throw new Exception("java.lang.NoSuchMethodError: no static method " + methodName + " with " + args.Length + " arguments in " + m_class.FullName);
        }

        // An argument passes as it is when the parameter takes it, or as the object a Java object wraps.
        static bool TryConvert(ParameterInfo[] parameters, object[] args, out object[] converted)
        {
            converted = new object[args.Length];
            if (parameters.Length != args.Length)
            {
                return false;
            }
            for (int i = 0; i < args.Length; i++)
            {
                Type type = parameters[i].ParameterType;
                object arg = args[i];
                AndroidJavaObject javaObject = arg as AndroidJavaObject;
                if (arg == null ? !type.IsValueType : type.IsInstanceOfType(arg))
                {
                    converted[i] = arg;
                }
                else if (javaObject != null && (javaObject.m_object == null ? !type.IsValueType : type.IsInstanceOfType(javaObject.m_object)))
                {
                    converted[i] = javaObject.m_object;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        static T FromJava<T>(object value)
        {
            if (value == null)
            {
                return default(T);
            }
            if (!(value is T) && typeof(T) == typeof(AndroidJavaObject))
            {
                value = new AndroidJavaObject(value);
            }
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            m_class = FindClass(className);
        }

        // Looks among the loaded assemblies, then loads the ones they reference, and looks again.
        static Type FindClass(string className)
        {
            Type type = Search(className);
            while (type == null && LoadReferencedAssemblies())
            {
                type = Search(className);
            }
            if (type == null)
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
            return type;
        }

        static Type Search(string className)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(className);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        static bool LoadReferencedAssemblies()
        {
            HashSet<string> loaded = new HashSet<string>();
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assembly in assemblies)
            {
                loaded.Add(assembly.GetName().Name);
            }
            bool any = false;
            foreach (Assembly assembly in assemblies)
            {
                foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
                {
                    if (loaded.Add(reference.Name))
                    {
                        try
                        {
                            Assembly.Load(reference);
                            any = true;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return any;
        }
    }
}

namespace com.unity3d.player
{
    using UnityEngine;

    // The Java class com.unity3d.player.UnityPlayer: the current activity, and the device's
    // messages to Unity.
    public class UnityPlayer
    {
        // The activity the game runs in; the stand-in's activity holds nothing.
        public static AndroidJavaObject currentActivity = new AndroidJavaObject(new object());

        // Calls the method of that name on each MonoBehaviour of the active GameObject of that name,
        // with the message as its argument, as Unity does with a message from the Java side.
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(gameObjectName);
            if (target == null)
            {
                Debug.Log("SendMessage: object " + gameObjectName + " not found!");
                return;
            }
            target.SendMessage(methodName, message);
        }
    }
}
