/*
 * Topples a pillar in two chained tweens: first an 0.8-second ease-in rotation to FirstAngle, then
 * on completion a break sound and a faster 0.4-second rotation to FinalAngle.
 */
using DG.Tweening;
using UnityEngine;

public class BridgePillarController : MonoBehaviour
{
    public float FirstAngle;
    public float FinalAngle;

    public void DestroyPillar()
    {
        transform.DORotate(new Vector3(0, 0, FirstAngle), 0.8f).SetEase(Ease.InCubic)
            .OnComplete(() =>
            {
                SoundController.PlaySfx("bridge_break");
                transform.DORotate(new Vector3(0, 0, FinalAngle), 0.4f).SetEase(Ease.InCubic);
            });
    }
}
