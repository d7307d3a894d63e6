using UnityEngine;

/// <summary>
/// The card shown beside the card's screens, with its awakening effect.
/// </summary>
public class LoadCard : MonoBehaviour
{
    public GameObject jueXingEffectAnchor;

    public void SetJueXingEffectAnchorActiveStatus(bool isActive)
    {
        jueXingEffectAnchor.SetActive(isActive);
    }
}
