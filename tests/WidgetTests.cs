/*
 * Builds HUD, debug and scenery components by hand in a freshly loaded scene, runs the engine for
 * fixed spans through Game.Run, and checks fills, angles, alpha, sizes and positions against
 * values worked from speeds and times. Each test calls Game.Load first, since it clears held input
 * and starts the scene before any object is added.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>HUD and debug widgets and scenery motion, which no scene holds.</summary>
public class WidgetTests
{
    /// <summary>
    /// Every object gets a RectTransform so widgets can cast their transform to RectTransform, as
    /// the spinner and overlay setups do; position defaults to the origin.
    /// </summary>
    static T Add<T>(string name, Vector3 position = default) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    [Fact]
    public void LoadersLoopAndFillOverLoadTimeTheSpinnerTurnsAndTheFadeFollowsFadingTime()
    {
        Game.Load("Widgets");
        var looping = Add<HorizontalLoader>("Loader");
        looping.LoadingImage = Add<Image>("Bar");
        looping.LoadingImage.fillAmount = 0;
        var twin = Add<MultiLoader>("Twin");
        twin.InternalLoader = Add<Image>("Inner");
        twin.ExternalLoader = Add<Image>("Outer");
        twin.Activate();
        var spinner = Add<LoadingOverlay>("Spinner");
        spinner.LoadingImage = (RectTransform)Add<Image>("Spin").transform;
        var fade = Add<FadeImageIn>("Fade");
        fade.FadeImage = Add<Image>("Black");
        fade.FadingTime = 2;
        // One frame first, so the fade's alpha can be checked at zero before StartFading is
        // called.
        Game.Run(Game.Frame);
        Assert.Equal(0, fade.FadeImage.canvasRenderer.GetAlpha());
        fade.StartFading();

        Game.Run(1);
        // After 1 s each bar is half full; with 0.25 at 2.5 s, this fits a two-second cycle in
        // which the looping bar wraps and the twin's inner bar stops at 1.
        Assert.Equal(0.5f, looping.LoadingImage.fillAmount, 1);
        Assert.Equal(0.5f, twin.InternalLoader.fillAmount, 1);
        Assert.Equal(0.5f, twin.ExternalLoader.fillAmount, 1);
        // The spinner also turned during the earlier single frame, so the angle is 72° a second
        // over 1 + 1/60 s, about 73.2°.
        Assert.Equal(72 * (1 + Game.Frame), spinner.LoadingImage.rotation.eulerAngles.z, 1);
        // With FadingTime 2, one second gives alpha 0.5, and by 2.5 s it holds at 1.
        Assert.Equal(0.5f, fade.FadeImage.canvasRenderer.GetAlpha(), 1);
        Game.Run(1.5f);
        Assert.Equal(0.25f, looping.LoadingImage.fillAmount, 2);
        Assert.Equal(1, twin.InternalLoader.fillAmount);
        Assert.Equal(1, fade.FadeImage.canvasRenderer.GetAlpha());
        twin.Deactivate();
        Game.Run(0.5f);
        Assert.Equal(0, twin.ExternalLoader.fillAmount);
    }

    [Fact]
    public void OverlayFitsTheCameraFrustumAndDebugTextsSetAndAppend()
    {
        Game.Load("Widgets");
        var head = Add<Camera>("Head");
        head.gameObject.tag = "MainCamera";
        Add<Camera>("Head Left");
        Add<Camera>("Head Right");
        var overlay = Add<VRUIOverlay>("Overlay");
        overlay.UICanvas = (RectTransform)Add<Image>("Canvas", new Vector3(0, 0, 2)).transform;
        Add<DebugText>("Debug");
        var debugger = Add<MobileDebugger>("Debugger");
        debugger.DebugText = Add<Text>("DebuggerText");
        var second = Add<MobileDebugger>("SecondDebugger");
        Game.Run(Game.Frame);

        // The canvas sits 2 units ahead, so the expected height is 2 × 2 × tan 30°, about 2.309,
        // the frustum height for a 60° vertical field of view; the width must match it.
        Assert.Equal(2 * 2 * Mathf.Tan(30 * Mathf.Deg2Rad), overlay.UICanvas.sizeDelta.y, 3);
        Assert.Equal(overlay.UICanvas.sizeDelta.y, overlay.UICanvas.sizeDelta.x);
        DebugText.SetText("a");
        DebugText.AppendText("b");
        Assert.Equal("ab\n", Game.Named<Text>("Debug").text);
        MobileDebugger.Instance.ShowDebugText("shown");
        Assert.Equal("shown", debugger.DebugText.text);
        Game.Run(Game.Frame);
        // The second MobileDebugger is gone after a frame while the first stays Instance; a
        // destroyed Unity object converts to false.
        Assert.False(second);
    }

    [Fact]
    public void SceneryOrbitsFacesThePlayerAndTheShipKeepsItsBands()
    {
        Game.Load("Scenery");
        var player = new GameObject("Player").transform;
        var orbit = Add<RotateAroundCenter>("Moon", new Vector3(5, 0, 0));
        orbit.Pivot = new GameObject("Pivot").transform;
        orbit.RotationSpeed = 90;
        var watcher = Add<LookAtPlayer>("Watcher", new Vector3(0, 0, -10));
        watcher.Player = player;
        var ship = Add<EnemyShip>("Ship", new Vector3(0, 0, 50));
        ship.gameObject.AddComponent<Rigidbody>();
        ship.Player = player;
        ship.MaxDist = 40;
        ship.MinDist = 20;
        ship.Speed = 10;

        Game.Run(1);
        // At 90° a second the moon turns a quarter circle about the pivot at the origin, from
        // (5,0,0) to (0,0,-5).
        Assert.Equal(0, Vector3.Distance(new Vector3(0, 0, -5), orbit.transform.position), 2);
        // The watcher at z = -10 faces the player at the origin, so its forward is +z.
        Assert.Equal(0, Vector3.Distance(Vector3.forward, watcher.transform.forward), 3);
        // At 50 units, beyond MaxDist 40, the ship does not move.
        Assert.Equal(new Vector3(0, 0, 50), ship.transform.position);
        ship.transform.position = new Vector3(30, 0, 0);
        Game.Run(1);
        // From 30 units, inside the band, it closes at Speed 10 and reaches MinDist 20 after one
        // second.
        Assert.Equal(20, ship.transform.position.x, 0);
        Game.Run(0.5f);
        // It then faces the player along -x and stays between 19 and 20.
        Assert.Equal(0, Vector3.Distance(new Vector3(-1, 0, 0), ship.transform.forward), 3);
        Assert.InRange(ship.transform.position.x, 19, 20);
    }
}
