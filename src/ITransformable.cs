using UnityEngine;

/// <summary>
/// I transformable.
/// </summary>
public interface ITransformable
{
	/// <summary>
	/// The form the character changes into.
	/// </summary>
	void TransformTo (CharacterForm form);

	CharacterForm CurrentForm();
}
