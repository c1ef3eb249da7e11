using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace Telbetor.ComponentModel;

/// <summary>
/// Names the resources that hold the display name, description and category of a property.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class GlobalizedPropertyAttribute : Attribute
{
    public GlobalizedPropertyAttribute(string name, string description, string category)
    {
        Name = name;
        Description = description;
        Category = category;
    }

    public string Name { get; }

    public string Description { get; }

    public string Category { get; }
}

/// <summary>
/// Wraps a property so that a property grid shows the texts named by its
/// GlobalizedPropertyAttribute, read in the current UI culture. The texts are looked up in
/// "&lt;namespace&gt;.Properties.Resources" of the declaring type's namespace and of each namespace
/// above it, the first one holding the name wins; a property without the attribute, or a name
/// found nowhere, keeps its own text.
/// </summary>
public class GlobalizedPropertyDescriptor : PropertyDescriptor
{
    private readonly PropertyDescriptor m_BasePropertyDescriptor;
    private readonly GlobalizedPropertyAttribute m_Globalized;

    public GlobalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor)
        : base(basePropertyDescriptor)
    {
        m_BasePropertyDescriptor = basePropertyDescriptor;
        m_Globalized = basePropertyDescriptor.Attributes[typeof(GlobalizedPropertyAttribute)] as GlobalizedPropertyAttribute;
    }

    public override string DisplayName => Lookup(m_Globalized?.Name) ?? m_BasePropertyDescriptor.DisplayName;

    public override string Description => Lookup(m_Globalized?.Description) ?? m_BasePropertyDescriptor.Description;

    public override string Category => Lookup(m_Globalized?.Category) ?? m_BasePropertyDescriptor.Category;

    public override Type ComponentType => m_BasePropertyDescriptor.ComponentType;

    public override bool IsReadOnly => m_BasePropertyDescriptor.IsReadOnly;

    public override Type PropertyType => m_BasePropertyDescriptor.PropertyType;

    public override bool CanResetValue(object component) => m_BasePropertyDescriptor.CanResetValue(component);

    public override object GetValue(object component) => m_BasePropertyDescriptor.GetValue(component);

    public override void ResetValue(object component) => m_BasePropertyDescriptor.ResetValue(component);

    public override void SetValue(object component, object value) => m_BasePropertyDescriptor.SetValue(component, value);

    public override bool ShouldSerializeValue(object component) => m_BasePropertyDescriptor.ShouldSerializeValue(component);

    private string Lookup(string resourceName)
    {
        if (string.IsNullOrEmpty(resourceName))
        {
            return null;
        }
        Assembly assembly = ComponentType.Assembly;
        var resources = new HashSet<string>(assembly.GetManifestResourceNames());
        for (var ns = ComponentType.Namespace; !string.IsNullOrEmpty(ns); ns = ns.LastIndexOf('.') > 0 ? ns.Substring(0, ns.LastIndexOf('.')) : null)
        {
            var baseName = ns + ".Properties.Resources";
            if (resources.Contains(baseName + ".resources"))
            {
                var text = new ResourceManager(baseName, assembly).GetString(resourceName);
                if (text != null)
                {
                    return text;
                }
            }
        }
        return null;
    }
}

/// <summary>
/// Base of the settings edited in a property grid: its properties are described by
/// GlobalizedPropertyDescriptor, so their names, descriptions and categories are localized.
/// </summary>
public abstract class GlobalizedPropertiesContainer : ICustomTypeDescriptor
{
    public AttributeCollection GetAttributes() => TypeDescriptor.GetAttributes(this, true);

    public string GetClassName() => TypeDescriptor.GetClassName(this, true);

    public string GetComponentName() => TypeDescriptor.GetComponentName(this, true);

    public TypeConverter GetConverter() => TypeDescriptor.GetConverter(this, true);

    public EventDescriptor GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);

    public PropertyDescriptor GetDefaultProperty() => TypeDescriptor.GetDefaultProperty(this, true);

    public object GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);

    public EventDescriptorCollection GetEvents() => TypeDescriptor.GetEvents(this, true);

    public EventDescriptorCollection GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);

    public object GetPropertyOwner(PropertyDescriptor pd) => this;

    public PropertyDescriptorCollection GetProperties() => Globalize(TypeDescriptor.GetProperties(this, true));

    public PropertyDescriptorCollection GetProperties(Attribute[] attributes) => Globalize(TypeDescriptor.GetProperties(this, attributes, true));

    private static PropertyDescriptorCollection Globalize(PropertyDescriptorCollection properties)
    {
        return new PropertyDescriptorCollection(properties.Cast<PropertyDescriptor>()
            .Select(property => (PropertyDescriptor)new GlobalizedPropertyDescriptor(property)).ToArray());
    }
}
