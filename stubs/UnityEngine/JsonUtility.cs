// Stand-in for the Unity engine: JsonUtility with the engine serializer's rules (public and [SerializeField] fields of
// the type and its bases, no properties, no static/readonly/[NonSerialized] fields, [Serializable] types nested, List<T>
// and T[], enums as numbers, no dictionaries, engine object references left out, null strings, lists and nested objects
// written as empty ones), done with Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class JsonUtility
	{
		class UnityContractResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				List<MemberInfo> r = new List<MemberInfo>();
				foreach (FieldInfo f in EngineHost.SerializedFields(objectType))
					if (!typeof(Object).IsAssignableFrom(f.FieldType)) r.Add(f);
				return r;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				p.Readable = true;
				p.Writable = true;
				p.ValueProvider = new NonNullValueProvider((FieldInfo)member);
				return p;
			}

			protected override JsonObjectContract CreateObjectContract(Type objectType)
			{
				JsonObjectContract c = base.CreateObjectContract(objectType);
				if (!objectType.IsValueType) c.DefaultCreator = () => EngineHost.NewInstance(objectType);
				return c;
			}

			protected override JsonContract CreateContract(Type objectType)
			{
				if (objectType.IsPrimitive || objectType == typeof(string) || objectType.IsEnum || objectType.IsArray
					|| (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(List<>)) || objectType == typeof(object))
					return base.CreateContract(objectType);
				return CreateObjectContract(objectType);
			}
		}

		// Writes what the engine writes for a null field: "" for a string, [] for a list or array, a default object.
		class NonNullValueProvider : IValueProvider
		{
			readonly FieldInfo m_Field;
			public NonNullValueProvider(FieldInfo f) { m_Field = f; }
			public void SetValue(object target, object value) { m_Field.SetValue(target, value); }

			public object GetValue(object target)
			{
				object v = m_Field.GetValue(target);
				if (v != null) return v;
				Type t = m_Field.FieldType;
				if (t == typeof(string)) return "";
				if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
				return EngineHost.NewInstance(t);
			}
		}

		static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
		{
			ContractResolver = new UnityContractResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			MissingMemberHandling = MissingMemberHandling.Ignore,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			TypeNameHandling = TypeNameHandling.None,
		};

		public static string ToJson(object obj) { return ToJson(obj, false); }

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			JsonSerializer ser = JsonSerializer.Create(s_Settings);
			StringWriter sw = new StringWriter();
			using (JsonTextWriter w = new JsonTextWriter(sw))
			{
				w.Formatting = prettyPrint ? Formatting.Indented : Formatting.None;
				w.Indentation = 4;
				ser.Serialize(w, obj, obj.GetType());
			}
			return sw.ToString();
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			return JsonConvert.DeserializeObject(json, type, s_Settings);
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json)) return;
			JsonConvert.PopulateObject(json, objectToOverwrite, s_Settings);
		}
	}
}
