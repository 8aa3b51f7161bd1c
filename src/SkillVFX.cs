using UnityEngine;

/// <summary>
/// The component on a skill effect prefab, such as Prefabs/VFX/Death_v004b.
/// </summary>
public class SkillVFX : MonoBehaviour
{
    private Transform _myTransform;
    public Transform MyTransform
    {
        get
        {
            if (_myTransform == null)
            {
                _myTransform = transform;
            }
            return _myTransform;
        }
    }
}
