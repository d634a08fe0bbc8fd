// Stand-in for Unity's Java bridge: a Java class name is looked up as the C# class of the same
// full name in this project, and its methods are called by name with the arguments given.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		readonly Type type;
		readonly object instance;

		public AndroidJavaObject(string className, params object[] args)
			: this(Find(className), null)
		{
			instance = Activator.CreateInstance(type, Unwrap(args));
		}

		internal AndroidJavaObject(Type type, object instance)
		{
			this.type = type;
			this.instance = instance;
		}

		internal static Type Find(string className)
		{
			return typeof(AndroidJavaObject).Assembly.GetType(className, true);
		}

		static object[] Unwrap(object[] args)
		{
			return args.Select(a => a is AndroidJavaObject o ? o.instance : a).ToArray();
		}

		object Invoke(string methodName, object[] args)
		{
			object[] values = Unwrap(args);
			BindingFlags flags = BindingFlags.Public | (instance == null ? BindingFlags.Static : BindingFlags.Instance);
			MethodInfo method = type.GetMethod(methodName, flags, null, values.Select(v => v.GetType()).ToArray(), null);
			return method.Invoke(instance, values);
		}

		static T Result<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(value.GetType(), value);
			return (T)value;
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Result<T>(Invoke(methodName, args));
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Result<T>(Invoke(methodName, args));
		}

		public T GetStatic<T>(string fieldName)
		{
			return Result<T>(type.GetField(fieldName).GetValue(null));
		}

		/// <summary>
		/// Empty in this stub, unlike Unity, where Dispose releases the reference to the Java
		/// object.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
			: base(Find(className), null)
		{
		}
	}
}
