// Additions to the engine stand-in that the plug-in stand-ins need: MissingReferenceException.
using System;

namespace UnityEngine
{
	/// <summary>Thrown when a destroyed object is used (as Unity does for its own objects).</summary>
	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}
}
