/// <summary>
/// Animals the tambourine event can show; the tambourine prefab pairs CRAB and OCTOPUS with
/// prefabs.
/// </summary>
public enum TambourineEventAnimal
{
	CRAB,
	OCTOPUS,
	INVALID
}
