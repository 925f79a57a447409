public enum InfosType { String, Integer, Boolean, Color, Image, Video, Vector4 }
public enum EnumerationType { Style, Data }
public enum MenuType { MenuItem }
public enum Template { Jalrobex }

/// <summary>
/// Clé de style ou de contenu lue par une classe de l'application
/// </summary>
public abstract class InfosEnum
{
    public string Value { get; private set; } //Clé dans le style ou dans content, ex : "duration"
    public InfosType Type { get; private set; }
    public string Description { get; private set; }
    public Template Template { get; private set; }

    /// <summary>
    /// The name becomes Value, the key looked up in a style or in content; it is stored as given.
    /// </summary>
    public InfosEnum(string pName, InfosType pType, string pDesc, Template pTemplate)
    {
        Value = pName;
        Type = pType;
        Description = pDesc;
        Template = pTemplate;
    }

    /// <summary>
    /// Subclasses tell whether the key belongs to a style or to content, and which class reads it.
    /// </summary>
    public abstract EnumerationType GetEnumType();
    public abstract string GetRefClassName();
    public abstract MenuType GetMenuType();
}
