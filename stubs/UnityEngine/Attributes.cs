// Stands in for Unity's attributes RequireComponent (a GameObject gets the named component first) and
// RPC (marks the methods NetworkView.RPC may call).
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : System.Attribute
	{
		public System.Type m_Type0;

		/// <summary>
		/// This stub has only the one-type constructor, while Unity's also takes two or three
		/// types.
		/// </summary>
		public RequireComponent(System.Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Method)]
	public sealed class RPC : System.Attribute
	{
	}
}
