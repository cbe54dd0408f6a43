// Stand-in for the Uno runtime's designer and compiler attributes (Uno.Designer, Uno.Compiler), which can't be had.
// They only mark members for the designer; nothing reads them at run time.
using System;

namespace Uno.Designer
{
	[AttributeUsage(AttributeTargets.All)] public class HideAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class ExtensionAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class ChildExtensionAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class ContentAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class InlineAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class PrimaryAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class ColorAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
		public RangeAttribute(float min, float max, float steps) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class DesignerNameAttribute : Attribute { public DesignerNameAttribute(string name) { } }

	[AttributeUsage(AttributeTargets.All)]
	public class GroupAttribute : Attribute { public GroupAttribute(string name) { } }

	[AttributeUsage(AttributeTargets.All)]
	public class SpawnsAttribute : Attribute { public SpawnsAttribute(string kind, string property) { } }
}

namespace Uno.Compiler
{
	[AttributeUsage(AttributeTargets.All)] public class UxGeneratedAttribute : Attribute { }
}
