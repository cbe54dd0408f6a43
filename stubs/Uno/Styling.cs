// Stand-in for the Uno runtime's styling (Uno.Styling), which can't be had. An element's value is its local value,
// else what its style (its own, an ancestor's, then DefaultStyle.Style) answers, else its parent's value for an
// Inherit property, else its class default, else the property's default. Change callbacks run when the value an
// element sees changes; a Cache property is evaluated once until InvalidateStyle.
using System.Collections.Generic;

namespace Uno.Styling
{
	public interface IStyleProperty
	{
		object DefaultValue { get; }
		PropertyFlags Flags { get; }
		StylePropertyChangedCallback Callback { get; }
	}

	public class StyleProperty<TOwner, T> : IStyleProperty
	{
		readonly T _defaultValue;
		public object DefaultValue { get { return _defaultValue; } }
		public PropertyFlags Flags { get; private set; }
		public StylePropertyChangedCallback Callback { get; private set; }

		public StyleProperty(T defaultValue) : this(defaultValue, PropertyFlags.None, null) { }
		public StyleProperty(T defaultValue, PropertyFlags flags) : this(defaultValue, flags, null) { }
		public StyleProperty(T defaultValue, PropertyFlags flags, StylePropertyChangedCallback callback)
		{
			_defaultValue = defaultValue;
			Flags = flags;
			Callback = callback;
		}
	}

	public class StylePropertyChangedArgs
	{
		public object OldValue { get; private set; }
		public object NewValue { get; private set; }
		public StylePropertyChangedArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
	}

	public class Style
	{
		public static readonly object NoValue = new object();
		public virtual object Evaluate(Styleable obj, object property) { return NoValue; }
	}

	public abstract class Styleable
	{
		readonly Dictionary<IStyleProperty, object> _local = new Dictionary<IStyleProperty, object>();
		readonly Dictionary<IStyleProperty, object> _seen = new Dictionary<IStyleProperty, object>();

		public Style Style { get; set; }

		protected virtual Styleable StyleParent { get { return null; } }

		protected virtual object GetClassDefaultValue(IStyleProperty property) { return Style.NoValue; }

		protected virtual void OnStylePropertyChanged(object property) { }

		/** Whether the element has a local value for the property or a style answers for it. */
		public bool HasValue(IStyleProperty property) { return _local.ContainsKey(property) || StyleValue(property) != Style.NoValue; }

		public T GetValue<TOwner, T>(StyleProperty<TOwner, T> property) { return (T)GetValue((IStyleProperty)property); }

		public void SetValue<TOwner, T>(StyleProperty<TOwner, T> property, T value)
		{
			_local[property] = value;
			Refresh(property);
		}

		/** Evaluates every property this element has seen again, so that the changed ones call back. */
		public virtual void InvalidateStyle()
		{
			foreach (var property in new List<IStyleProperty>(_seen.Keys)) Refresh(property);
		}

		object GetValue(IStyleProperty property)
		{
			object value;
			if ((property.Flags & PropertyFlags.Cache) != 0 && _seen.TryGetValue(property, out value)) return value;
			value = Resolve(property);
			bool seen = _seen.ContainsKey(property);
			_seen[property] = value;
			if (!seen && (property.Flags & PropertyFlags.Cache) != 0 && !Equals(value, property.DefaultValue))
				Changed(property, property.DefaultValue, value);
			return value;
		}

		void Refresh(IStyleProperty property)
		{
			object old;
			if (!_seen.TryGetValue(property, out old)) old = property.DefaultValue;
			var value = Resolve(property);
			_seen[property] = value;
			if (!Equals(old, value)) Changed(property, old, value);
		}

		void Changed(IStyleProperty property, object oldValue, object newValue)
		{
			if (property.Callback != null) property.Callback(this, new StylePropertyChangedArgs(oldValue, newValue));
			OnStylePropertyChanged(property);
		}

		object StyleValue(IStyleProperty property)
		{
			for (var s = this; s != null; s = s.StyleParent)
			{
				if (s.Style == null) continue;
				var value = s.Style.Evaluate(this, property);
				if (value != Style.NoValue) return value;
			}
			return Uno.UI.DefaultStyle.Style != null ? Uno.UI.DefaultStyle.Style.Evaluate(this, property) : Style.NoValue;
		}

		object Resolve(IStyleProperty property)
		{
			object value;
			if (_local.TryGetValue(property, out value)) return value;
			value = StyleValue(property);
			if (value != Style.NoValue) return value;
			if ((property.Flags & PropertyFlags.Inherit) != 0 && StyleParent != null) return StyleParent.GetValue(property);
			value = GetClassDefaultValue(property);
			return value != Style.NoValue ? value : property.DefaultValue;
		}
	}
}
