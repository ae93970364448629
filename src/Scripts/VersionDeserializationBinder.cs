using System;
using System.Reflection;
using System.Runtime.Serialization;

// Binds a saved type to the type of that name in the running assembly, so a save from another build still loads;
// a type from anywhere else is refused.
public sealed class VersionDeserializationBinder : SerializationBinder {

	/// <summary>
	/// The type is looked up by name in the running assembly only. Any name not found there, or an
	/// empty assembly or type name, throws.
	/// </summary>
	public override Type BindToType(string assemblyName, string typeName) {
		if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName)) {
			Type local = Assembly.GetExecutingAssembly().GetType(typeName);
			if (local != null) {
				return local;
			}
		}
		throw new SerializationException("A save may hold only this game's types, not " + typeName);
	}
}
