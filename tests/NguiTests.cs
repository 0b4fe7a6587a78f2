using UnityEngine;
using UnityEngine.Host;
using Xunit;

public class NguiTests
{
    // A Once tween moves over frames, ends exactly at `to`, stops and runs onFinished once.
    [Fact]
    public void TweenPositionReachesToAndFinishesOnce()
    {
        Engine.Reset();
        TweenPosition tween = new GameObject("tween").AddComponent<TweenPosition>();
        tween.from = Vector3.zero;
        tween.to = new Vector3(10f, 20f, 0f);
        tween.duration = 0.5f;
        int finished = 0;
        EventDelegate.Add(tween.onFinished, () => finished++);
        tween.ResetToBeginning();
        tween.enabled = true;

        Engine.RunSeconds(0.25f);
        float midX = tween.transform.localPosition.x;
        Assert.True(midX > 0f && midX < 10f, "midway x " + midX);
        Assert.Equal(0, finished);

        Engine.RunSeconds(1f);
        Assert.Equal(10f, tween.transform.localPosition.x);
        Assert.Equal(20f, tween.transform.localPosition.y);
        Assert.Equal(1, finished);
        Assert.False(tween.enabled);
    }
}
