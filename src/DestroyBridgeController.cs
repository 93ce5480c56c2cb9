/*
 * Collapses a bridge in a timed coroutine. It starts a three-second camera shake, removes
 * ExtraFloor and then breaks each walkway and topples its matching pillar 0.4 seconds later. After
 * a final 0.8-second pause it breaks every box.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DestroyBridgeController : MonoBehaviour
{
    public BridgeWalkController[] Walks;
    public BridgePillarController[] Pillars;
    public GameObject ExtraFloor;
    public BoxController[] Boxes;

    public GameObject Checkpoint;

    [ContextMenu("Destroy ")]
    public void DestroyBridge()
    {
        StartCoroutine(DestroySequence());
    }

    public IEnumerator DestroySequence()
    {
        MainCameraController.Instance.Shakeamount = new Vector2(0.2f, 0.2f);
        MainCameraController.ShakeTime = 3f;

        if (ExtraFloor != null)
        {
            Destroy(ExtraFloor);
        }

        // The loop count comes from Pillars and walkway i pairs with pillar i, so Walks needs at
        // least as many entries as Pillars.
        for (int i = 0; i < Pillars.Length; i++)
        {
            Walks[i].DestoryWalk();
            // The checkpoint is removed on the third pass, together with walkway index 2.
            if (i == 2 && Checkpoint != null)
            {
                Destroy(Checkpoint);
            }
            yield return new WaitForSeconds(0.4f);
            Pillars[i].DestroyPillar();
        }

        yield return new WaitForSeconds(0.8f);

        foreach (BoxController boxController in Boxes)
        {
            boxController.Die();
        }
    }
}
