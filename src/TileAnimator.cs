/*
 * Each frame is a child object, and the animator shows them one at a time, cycling in order. Every
 * frame stays up for its own duration. Setup must run before Update, since Update reads the lists
 * it stores.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileAnimator : MonoBehaviour
{
    private List<GameObject> frames;
    private List<float> framesDurations;
    private int currentFrame;

    private float currentTargetTime;
    private float currentTime;

    public void Setup(List<GameObject> frames, List<float> framesDurations)
    {
        this.frames = frames;
        this.framesDurations = framesDurations;
        currentTime = 0;
        currentFrame = 0;
        // Setup needs framesDurations to have at least one entry, and one entry for each frame, or
        // indexing throws.
        currentTargetTime = framesDurations[0];
        EnableFrame(0);
    }

    private void Update()
    {
        // The clock does not advance while the game is paused at timeScale 0.
        if (Time.timeScale > 0)
        {
            currentTime += Time.deltaTime;

            if (currentTime >= currentTargetTime)
            {
                NextFrame();
            }
        }
    }

    private void NextFrame()
    {
        // The index wraps after the last frame. For example, with durations [0.2, 0.1, 0.3], frame
        // 0 shows for 0.2s, frame 1 for 0.1s, frame 2 for 0.3s, then frame 0 again. Resetting
        // currentTime to 0 drops any overshoot.
        currentFrame++;

        if (currentFrame >= frames.Count)
        {
            currentFrame = 0;
        }

        currentTargetTime = framesDurations[currentFrame];
        currentTime = 0;
        EnableFrame(currentFrame);
    }

    private void EnableFrame(int index)
    {
        for (int i = 0; i < frames.Count; i++)
        {
            frames[i].SetActive(i == index);
        }
    }
}
