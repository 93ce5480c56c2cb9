/*
 * Pulses forever by scaling up 10% over 0.3 seconds with a bounce ease and holding for 0.5
 * seconds. Each loop then restarts from the original scale.
 */
using DG.Tweening;
using UnityEngine;

public class PunchButton : MonoBehaviour
{
    void Start()
    {
        var scale = transform.localScale;
        var sequence = DOTween.Sequence();
        sequence
            .Append(transform.DOScale(scale * 1.1f, 0.3f).SetEase(Ease.InOutBounce))
            .AppendInterval(0.5f)
            .SetLoops(-1)
            .Play();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
