using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slice of the lucky wheel: filled to its reward's share of the circle, turned to where that
/// share starts, and labelled beside the reward's icon.
/// </summary>
public class RoulettePart : MonoBehaviour
{
    [SerializeField] Image partImage = null;
    [SerializeField] Text partText = null;
    [SerializeField] Image partIcon = null;

    public void Set(RouletteUI.RewardData reward)
    {
        partImage.fillAmount = reward.probability;
        partImage.color = reward.baseColor;
        // The same angle as the divider at this slice's start.
        transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -reward.accumulationProb * 360f);
        partText.text = reward.subText + (!(string.IsNullOrEmpty(reward.subText)) ? " " : string.Empty) + reward.text;
        partText.color = reward.textColor;
        partIcon.sprite = reward.icon;
    }
}
