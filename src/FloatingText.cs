using UnityEngine;
using TMPro;

/// <summary>
/// Damage text that destroys itself once its first animation clip ends.
/// </summary>
public class FloatingText : MonoBehaviour
{
    public Animator animator;
    TextMeshProUGUI damageText;

    private void OnEnable()
    {
        // Layer 0 must already be playing a clip when enabled, or clipInfo[0] does not exist.
        AnimatorClipInfo[] clipInfo = animator.GetCurrentAnimatorClipInfo(0);//gets the array of animation clips current animation
        Destroy(gameObject, clipInfo[0].clip.length);//destroys after first animation ends(destroy delay)
        damageText = animator.GetComponent<TextMeshProUGUI>();
    }
    public void SetText(string text)
    {
        damageText.text = text;
    }
}
