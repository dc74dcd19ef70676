// Stand-in for the Boo runtime (not Unity itself): the dynamic operations of converted scripts.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		const BindingFlags members = BindingFlags.Instance | BindingFlags.Public;

		// Sets a field or a property, converting numbers to its type.
		public static void SetProperty (object target, string name, object value) {
			FieldInfo field = target.GetType().GetField(name, members);
			if (field != null) { field.SetValue(target, Coerce(value, field.FieldType)); return; }
			PropertyInfo property = target.GetType().GetProperty(name, members);
			if (property == null) throw new MissingMemberException(target.GetType().Name, name);
			property.SetValue(target, Coerce(value, property.PropertyType));
		}

		public static object Coerce (object value, Type toType) {
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (value is IConvertible && (toType.IsPrimitive || toType == typeof(string))) return Convert.ChangeType(value, toType);
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}
	}
}
