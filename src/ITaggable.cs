using System.Collections.Generic;

/// <summary>
/// I taggable.
/// </summary>
public interface ITaggable<T>
{
    // Get the list of tags for this type. A tag is a generic reference that has no form or function outside
    // the object.
    List<T> GetTags();
}
