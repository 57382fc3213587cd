namespace Boomlagoon.JSON
{
	/// <summary>
	/// Represents the available types for a JSONValue
	/// </summary>
	public enum JSONValueType
	{
		/// <summary>
		/// The kinds of value a JSON node can hold.
		/// </summary>
		String, Number, Object, Array, Boolean, Null
	}

}
