/*
 * Flies this effect from a start object to an end object over a set time with DOTween, optionally
 * shaking and growing either object near the end. SetInfo schedules the timed steps: the vibration
 * handlers at RunTime minus the vibration window, then RePosition at RunTime, which undoes the
 * shake. ReStore follows 0.2 s later, clearing state and returning the object to the pool.
 * RePosition must run before ReStore, because ReStore nulls Start and End.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class RainbowConvertEffect : MonoBehaviour
{
    [Flags]
    public enum EffectOptions
    {
        None = 0,
        Vibration_Start = 1 << 0,
        Vibration_End = 1 << 1,
        Scale = 1 << 2
    }

#pragma warning disable
    [SerializeField]
    private GameObject Start;
    [SerializeField]
    private GameObject End;
    [SerializeField]
    private float RunTime;
    [SerializeField]
    private ParticleSystem WorldModule;
    private Board m_Board;
#pragma warning restore

    private Action CompleteAction;
    private Vector3 StartPosition = Vector3.zero;
    private Vector3 EndPosition = Vector3.zero;

    //  vibration
    private bool vibration;
    private bool vibration_End;
    private bool vibration_Start;
    private bool on = true;
    public float VibrationTime = 0.9f;
    private float RunVibrationTime;

    public void SetInfo(GameObject start, GameObject end, float time, ColorType colorType = ColorType.Rnd, List<EffectOptions> options = null, Action onComplete = null)
    {
        CompleteAction = onComplete;
        // start is pushed 0.15 toward negative z, and that change stays on the object after the
        // effect ends.
        start.transform.position += new Vector3(0f, 0f, -0.15f);
        Start = start;
        End = end;
        RunTime = time;
        StartPosition = Start.transform.position;
        EndPosition = End.transform.position;
        transform.position = Start.transform.position;

        // A fixed colorType sets the sheet's start frame to ((int)colorType - 1) / 6, so a value
        // of 3 gives 2/6. Rnd picks a random start between 0 and 1. Nothing changes when texture
        // sheet animation is off.
        if (colorType != ColorType.Rnd && WorldModule.textureSheetAnimation.enabled)
        {
            var frames = new ParticleSystem.MinMaxCurve(((int)colorType - 1) / 6f);
            var sheetAnim = WorldModule.textureSheetAnimation;
            sheetAnim.startFrame = frames;
        }
        else if (WorldModule.textureSheetAnimation.enabled)
        {
            var frames = new ParticleSystem.MinMaxCurve(0f, 1f);
            var sheetAnim = WorldModule.textureSheetAnimation;
            sheetAnim.startFrame = frames;
        }

        Invoke("ReStore", RunTime + 0.2f);
        Invoke("RePosition", RunTime);

        // Vibration may not last longer than the move itself, and ends with it.
        RunVibrationTime = VibrationTime;
        if (RunVibrationTime > time)
            RunVibrationTime = time;

        // The clamp keeps these delays non-negative. With time 0.5 and VibrationTime 0.9, the
        // window becomes 0.5 and shaking starts at once.
        if (options != null && options.Contains(EffectOptions.Vibration_Start))
            Invoke("OnVibration_Start", RunTime - RunVibrationTime);
        if (options != null && options.Contains(EffectOptions.Vibration_End))
            Invoke("OnVibration_End", RunTime - RunVibrationTime);

        DoMove();
        WorldModule.Play();
    }

    /// <summary>
    /// While shaking, each frame alternately adds and subtracts 0.05 in x, so the object jitters
    /// around its position. on flips only while both ends are set.
    /// </summary>
    private void Update()
    {
        if (Start != null && End != null)
        {
            if (vibration)
            {
                if (vibration_End)
                    End.transform.position += new Vector3(on ? 0.05f : -0.05f, 0, 0f);
                if (vibration_Start)
                    Start.transform.position += new Vector3(on ? 0.05f : -0.05f, 0, 0f);
            }
            on = !on;
        }
    }

    private void OnVibration_Start()
    {
        // The 1.2 growth uses the x scale for all axes and lasts the whole vibration window.
        Start.transform.DOScale(Start.transform.localScale.x * 1.2f, RunVibrationTime);
        vibration_Start = true;
        vibration = true;
    }

    private void OnVibration_End()
    {
        End.transform.DOScale(End.transform.localScale.x * 1.2f, RunVibrationTime);
        vibration_End = true;
        vibration = true;
    }

    private void DoMove()
    {
        Vector3 pos = End.transform.position;
        // The effect stops 0.5 in front of the end object in z, and CompleteAction fires when the
        // tween ends.
        pos -= new Vector3(0, 0, 0.5f);

        transform.DOMove(pos, RunTime).OnComplete(() =>
        {
            if (CompleteAction != null)
                CompleteAction();
        });
    }

    private void ReStore()
    {
        vibration = false;
        vibration_End = false;
        vibration_Start = false;
        Start = null;
        End = null;

        ObjectPool.Instance.Restore(gameObject);
    }

    private void RePosition()
    {
        // Only x is restored, undoing the shake, which stops here; y and z changes are kept.
        Vector3 endPos = End.transform.position;
        endPos.x = EndPosition.x;
        End.transform.position = endPos;

        // Scale tweens are killed and the scale reset to one only when a shake has run.
        if (vibration)
        {
            End.transform.DOKill();
            End.transform.localScale = Vector3.one;
        }

        Vector3 startPos = Start.transform.position;
        startPos.x = StartPosition.x;
        Start.transform.position = startPos;

        if (vibration)
        {
            Start.transform.DOKill();
            Start.transform.localScale = Vector3.one;
        }
        vibration = false;
    }
}
