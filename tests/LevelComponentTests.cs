/*
 * Builds level components on bare GameObjects, or inside a running level through Play, and drives
 * them as the engine would. Messages are sent with Engine.Send, frames are advanced with
 * Engine.Frame and Engine.Frames, and pointer input is set on Input in screen coordinates. Tests
 * that need only the components call Engine.Reset; those that need the unit, hand or sound manager
 * start the game first. Positions are compared through Vector3.ToString, so they match to two
 * decimals.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Jobs 14-20: the components that level designers put on level objects, set up as a level sets
// them up and reached through the messages that the engine sends.
public class LevelComponentTests
{
    /// <summary>
    /// The other object needs a Collider2D, since that component is what the message passes as its
    /// argument.
    /// </summary>
    static void Touch(Component trigger, GameObject other)
    {
        Engine.Send(trigger.gameObject, "OnTriggerEnter2D", other.GetComponent<Collider2D>());
    }

    /// <summary>
    /// A camera at depth -10 with the stub's default size 5; the stub's Camera.main returns it as
    /// the first enabled camera.
    /// </summary>
    static Camera MainCamera(float x)
    {
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(x, 0f, -10f);
        return camera;
    }

    /// <summary>
    /// Converts a world point to screen space and zeroes z, because Input expects a screen
    /// position. With the camera at x 0, size 5 and aspect 1280/720, world (1.5, 0.5) becomes
    /// screen (748, 396).
    /// </summary>
    static void PointAt(Camera camera, Vector3 world)
    {
        Vector3 screen = camera.WorldToScreenPoint(world);
        Input.mousePosition = new Vector3(screen.x, screen.y, 0f);
    }

    [Fact]
    public void TriggerCollisionFiresForItsTargetUnderItsConditionsDelayAndCount()
    {
        Engine.Reset();
        // Both objects carry a Collider2D; only the one named Unit makes the trigger fire below.
        GameObject unit = new GameObject("Unit", typeof(Collider2D));
        GameObject rock = new GameObject("Rock", typeof(Collider2D));
        TriggerCollision trigger = new GameObject("Switch").AddComponent<TriggerCollision>();
        int voids = 0;
        bool flag = false;
        Transform passed = unit.transform;
        trigger.m_voidEvent.AddListener(() => voids++);
        trigger.m_booEvent.AddListener(value => flag = value);
        trigger.m_transformEvent.AddListener(value => passed = value);
        Engine.Frame();
        Touch(trigger, rock);
        // The rock fires nothing, by trigger or by collision. The unit's collision fires all three
        // events once, passing true to the bool event and null to the transform event.
        Engine.Send(trigger.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = rock });
        Assert.Equal(0, voids);
        Engine.Send(trigger.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = unit });
        Assert.True(voids == 1 && flag && passed == null);

        // With a maximum of one and one firing already done, the next touch is ignored until
        // ResetTrigger clears the count.
        trigger.triggerMaxCount = 1;
        Touch(trigger, unit);
        Assert.Equal(1, voids);
        trigger.ResetTrigger();
        Touch(trigger, unit);
        Assert.Equal(2, voids);

        trigger.triggerMaxCount = int.MaxValue;
        GameObject door = new GameObject("door");
        // The door is active, so ConditionActive holds and ConditionInActive fails. The default
        // combination needs both and blocks, OR fires, NOT blocks while one condition holds, and
        // NOT with only the failing condition fires.
        ConditionActive open = door.AddComponent<ConditionActive>();
        open.targetObj = door;
        ConditionInActive closed = door.AddComponent<ConditionInActive>();
        closed.targetObj = door;
        trigger.conditionList = new List<BaseCondition> { open, closed };
        Touch(trigger, unit);
        Assert.Equal(2, voids);
        trigger.conditionType = EContitionType.OR;
        Touch(trigger, unit);
        Assert.Equal(3, voids);
        trigger.conditionType = EContitionType.NOT;
        Touch(trigger, unit);
        Assert.Equal(3, voids);
        trigger.conditionList = new List<BaseCondition> { closed };
        Touch(trigger, unit);
        Assert.Equal(4, voids);

        trigger.conditionList = null;
        // With a 0.5 s delay nothing has fired at 0.4 s, and the event has fired by 0.6 s.
        trigger.delay = 0.5f;
        Touch(trigger, unit);
        Engine.Frames(0.4f);
        Assert.Equal(4, voids);
        Engine.Frames(0.2f);
        Assert.Equal(5, voids);
        Touch(trigger, unit);
        // Turning the object off and on drops the delayed firing that was still waiting, so the
        // count stays 5.
        trigger.gameObject.SetActive(false);
        trigger.gameObject.SetActive(true);
        Engine.Frames(0.6f);
        Assert.Equal(5, voids);
    }

    [Fact]
    public void EventResultReportsOnceReplaysAndJumpsOntoTheTarget()
    {
        GameCtrl game = Play.Start();
        Play.Level(1);
        EventResult result = game.curGameLevel.GetComponent<EventResult>();
        Play.Do("press rightButtonPress", "wait 0.2", "release rightButtonPress");
        // Replay returns the unit to (-4, -2) after walking.
        result.Replay();
        Assert.Equal("(-4.00, -2.00, 0.00)", game.curUnit.transform.position.ToString());
        Play.Do("click closeGuideBtn");
        // Win then Lose in the same level reports only the first result, success.
        result.Win();
        result.Lose();
        Play.Do("wait 1");
        Assert.Equal("success", Play.Text("resultText"));

        Play.Do("click buttonNext");
        // Result(false) reports a loss.
        game.curGameLevel.GetComponent<EventResult>().Result(false);
        Play.Do("wait 1");
        Assert.Equal("failure", Play.Text("resultText"));

        Play.Do("click buttonRestart");
        // Jump carries the unit's animation onto the target at (4.25, -1.90) and wins the level
        // within 1.5 s.
        game.curGameLevel.GetComponent<EventResult>().Jump();
        Play.Do("wait 1.5");
        Assert.Equal("(4.25, -1.90, 0.00)", game.curUnitAnimation.transform.position.ToString());
        Assert.Equal("success", Play.Text("resultText"));

        Play.Do("click buttonNext");
        // On level 3, EventSuccessAnimation's Jump leaves the unit at (4, -2) after 1.6 s.
        new GameObject("success").AddComponent<EventSuccessAnimation>().Jump();
        Play.Do("wait 1.6");
        Assert.Equal("(4.00, -2.00, 0.00)", game.curUnit.transform.position.ToString());
    }

    [Fact]
    public void UnitEventsMoveParentShowHandHideOnReplaysAndPlayAudio()
    {
        GameCtrl game = Play.Start();
        Play.Level(1);
        Transform unit = game.curUnit.transform;
        GameObject box = new GameObject("box");
        EventSetPosition setPosition = new GameObject("points").AddComponent<EventSetPosition>();
        setPosition.TSF = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            setPosition.TSF[i] = new GameObject("point").transform;
            setPosition.TSF[i].position = new Vector3(i, 1f, 0f);
        }
        float[] xs = new float[4];
        for (int i = 0; i < 4; i++)
        {
            // Each call moves the box to the next point and wraps after the last, giving x values
            // 0, 1, 2, 0.
            setPosition.SetPosition(box.transform);
            xs[i] = box.transform.position.x;
        }
        Assert.Equal(new float[] { 0f, 1f, 2f, 0f }, xs);
        // Called with no argument, it moves the unit instead and continues the same cycle to point
        // 1 at (1, 1).
        setPosition.SetPosition();
        Assert.Equal("(1.00, 1.00, 0.00)", unit.position.ToString());

        EventSetParent setParent = new GameObject("setParent").AddComponent<EventSetParent>();
        setParent.parentTsf = new GameObject("holder").transform;
        setParent.parentTsf.position = new Vector3(5f, 5f, 0f);
        // The box keeps its world position (0, 1) when parented to the holder at (5, 5); with no
        // argument, the unit is parented instead.
        setParent.SetParent(box.transform);
        Assert.Same(setParent.parentTsf, box.transform.parent);
        Assert.Equal("(0.00, 1.00, 0.00)", box.transform.position.ToString());
        setParent.SetParent();
        Assert.Same(setParent.parentTsf, unit.parent);

        EventMoveToGameObject moveTo = new GameObject("moveTo").AddComponent<EventMoveToGameObject>();
        moveTo.targetObj = new GameObject("mover");
        moveTo.moveToObj = new GameObject("mark");
        moveTo.moveToObj.transform.localPosition = new Vector3(3f, 1f, 0f);
        moveTo.offset = new Vector3(0f, 1f, 0f);
        moveTo.duringTime = 0.5f;
        // The target moves in local space to the mark's local position plus the offset, (3, 1) +
        // (0, 1) = (3, 2), over 0.5 s.
        moveTo.Play();
        Engine.Frames(0.6f);
        Assert.Equal("(3.00, 2.00, 0.00)", moveTo.targetObj.transform.localPosition.ToString());
        moveTo.moveToUnit = true;
        moveTo.Play();
        Engine.Frames(0.1f);
        // Stopping after 0.1 s leaves the target where it was; it neither finishes the move nor
        // moves on later.
        moveTo.Stop();
        Vector3 stopped = moveTo.targetObj.transform.localPosition;
        Engine.Frames(0.5f);
        Assert.Equal(stopped.ToString(), moveTo.targetObj.transform.localPosition.ToString());
        Assert.NotEqual("(3.00, 2.00, 0.00)", stopped.ToString());

        // Showing hand 1 hides hand 0 and parents hand 1 to the unit's hand point.
        new GameObject("hand").AddComponent<EventShowHand>().ShowHand(1);
        Assert.True(game.unitHand.hands[1].activeSelf && !game.unitHand.hands[0].activeSelf);
        Assert.Same(game.curUnit.handTsf, game.unitHand.hands[1].transform.parent);

        // Two replays make the count 2, so after one frame only the component waiting for 2 hides
        // its target.
        Play.Do("click buttonReplay", "click buttonReplay");
        GameObject hidden = new GameObject("hidden");
        GameObject kept = new GameObject("kept");
        ReplayInActive onTwo = new GameObject("onTwo").AddComponent<ReplayInActive>();
        onTwo.triggerReplayCount = 2;
        onTwo.targetObj = hidden;
        ReplayInActive onThree = new GameObject("onThree").AddComponent<ReplayInActive>();
        onThree.triggerReplayCount = 3;
        onThree.targetObj = kept;
        Engine.Frame();
        Assert.False(hidden.activeSelf);
        Assert.True(kept.activeSelf);

        EventPlayAudio audio = new GameObject("audio").AddComponent<EventPlayAudio>();
        audio.audioName = "door";
        // The second AudioSource on the sound manager plays these effects. Names get the Sound/
        // prefix, PlayLoop loops, and Play with a name does not loop.
        AudioSource sound = Singleton<SoundManager>.Instance.gameObject.GetComponents<AudioSource>()[1];
        audio.PlayLoop();
        Assert.True(sound.isPlaying && sound.loop && sound.clip.name == "Sound/door");
        audio.Play("bell");
        Assert.True(sound.clip.name == "Sound/bell" && !sound.loop);
    }

    [Fact]
    public void ObjectEventsMoveTurnTweenColourAndSwitch()
    {
        Engine.Reset();
        GameObject box = new GameObject("box");
        EventMoveAdd moveAdd = box.AddComponent<EventMoveAdd>();
        moveAdd.targetTSF = box.transform;
        moveAdd.addV3 = new Vector3(1f, 2f, 0f);
        // Each MoveAdd adds (1, 2) to the local position, so two calls give (2, 4).
        moveAdd.MoveAdd();
        moveAdd.MoveAdd();
        Assert.Equal("(2.00, 4.00, 0.00)", box.transform.localPosition.ToString());

        GameObject turned = new GameObject("turned");
        turned.transform.localEulerAngles = new Vector3(0f, 0f, 30f);
        box.transform.SetParent(turned.transform);
        EventAddRotation rotation = box.AddComponent<EventAddRotation>();
        rotation.targetTsf = box.transform;
        // The parent is turned 30 degrees. Two quarter turns, each given 1.1 s to finish, bring
        // the box's own local angle to 180, leaving the parent's 30 out of it.
        rotation.AddRotation(90);
        Engine.Frames(1.1f);
        rotation.AddRotation(90);
        Engine.Frames(1.1f);
        Assert.Equal(180f, box.transform.localEulerAngles.z, 3);

        GameObject slider = new GameObject("slider");
        EventTweenPosition tween = slider.AddComponent<EventTweenPosition>();
        tween.targetObject = slider;
        tween.endPos = new Vector3(2f, 0f, 0f);
        tween.forwardTime = 1f;
        tween.backwardTime = 1f;
        // The slider goes forward to x 2 in 1 s, then back to 0 in 1 s; without loop it then rests
        // at 0.
        tween.Play();
        Engine.Frames(1.02f);
        Assert.InRange(slider.transform.localPosition.x, 1.8f, 2f);
        Engine.Frames(1.1f);
        Assert.Equal(0f, slider.transform.localPosition.x);
        Engine.Frames(0.5f);
        Assert.Equal(0f, slider.transform.localPosition.x);
        tween.loop = true;
        // With loop on and P pressed, 2.1 s later the slider is just past 0 again, about 0.1 s
        // into another forward leg of the 2 s cycle.
        Input.PressKey(KeyCode.P);
        Engine.Frames(2.1f);
        Assert.InRange(slider.transform.localPosition.x, 0.01f, 0.5f);

        EventSetColor setColor = box.AddComponent<EventSetColor>();
        setColor.targetSprte = box.AddComponent<SpriteRenderer>();
        setColor.targetColor = Color.red;
        setColor.SetColor();
        Assert.Equal(Color.red, setColor.targetSprte.color);

        EventSetCollider setCollider = box.AddComponent<EventSetCollider>();
        // Called before a collider is assigned, it must not throw; once one is assigned, the
        // collider is switched off.
        setCollider.SetCollider(false);
        setCollider.mCollider = box.AddComponent<Collider>();
        setCollider.SetCollider(false);
        Assert.False(setCollider.mCollider.enabled);

        EventSetRigidbody setBody = box.AddComponent<EventSetRigidbody>();
        // Called before a body is assigned, it must not throw; once one is assigned, the body
        // becomes kinematic.
        setBody.SetIsKinematic(true);
        setBody.rigidbody2D = box.AddComponent<Rigidbody2D>();
        setBody.SetIsKinematic(true);
        Assert.True(setBody.rigidbody2D.isKinematic);

        SetContraryActive contrary = box.AddComponent<SetContraryActive>();
        contrary.targetObj = slider;
        // ContraryActive flips the target's active state on each call.
        contrary.ContraryActive();
        Assert.False(slider.activeSelf);
        contrary.ContraryActive();
        Assert.True(slider.activeSelf);
        NewBehaviourScript setActive = box.AddComponent<NewBehaviourScript>();
        setActive.obj = slider;
        setActive.SetActive(false);
        Assert.False(slider.activeSelf);
    }

    [Fact]
    public void DragObjectsFollowThePointerWithinTheirEdges()
    {
        Engine.Reset();
        Camera camera = MainCamera(0f);
        DragObject dragX = new GameObject("dragX", typeof(Collider2D)).AddComponent<DragObject>();
        dragX.edgeLeftX = -2f;
        dragX.edgeRightX = 2f;
        DragObjectY dragY = new GameObject("dragY", typeof(Collider2D)).AddComponent<DragObjectY>();
        dragY.edgeBottomY = -1f;
        dragY.edgeTopY = 1f;
        DragObjectAdvance dragFree = new GameObject("dragFree", typeof(Collider2D)).AddComponent<DragObjectAdvance>();
        Engine.Frame();
        foreach (string name in new[] { "dragX", "dragY", "dragFree" })
        {
            Transform dragged = Host.Find(name).transform;
            PointAt(camera, dragged.position);
            Play.Do("press " + name);
            PointAt(camera, new Vector3(1.5f, 0.5f, 0f));
            Engine.Frame();
            PointAt(camera, new Vector3(3f, 3f, 0f));
            Engine.Frame();
            Play.Do("release " + name);
        }
        // DragObject follows x only and stops at its right edge 2. DragObjectY follows y only and
        // stops at its top edge 1. DragObjectAdvance follows freely.
        Assert.Equal("(2.00, 0.00, 0.00)", dragX.transform.position.ToString());
        Assert.Equal("(0.00, 1.00, 0.00)", dragY.transform.position.ToString());
        Assert.Equal("(3.00, 3.00, 0.00)", dragFree.transform.position.ToString());
        // After Close, a press and a pointer move no longer drag the object.
        dragFree.Close();
        Play.Do("press dragFree");
        PointAt(camera, Vector3.zero);
        Engine.Frame();
        Assert.Equal("(3.00, 3.00, 0.00)", dragFree.transform.position.ToString());
    }

    [Fact]
    public void ButtonPressFiresEveryFrameWhileHeldAndButtonDownOnce()
    {
        Engine.Reset();
        ButtonPress press = new GameObject("hold").AddComponent<ButtonPress>();
        int held = 0;
        int exits = 0;
        Host.Wired(press, "m_voidEvent").AddListener(() => held++);
        Host.Wired(press, "m_ExitEvent").AddListener(() => exits++);
        Play.Do("press hold", "wait 0.1");
        // m_voidEvent fires every frame while the button is held, so 0.1 s gives at least six
        // calls.
        Assert.True(held >= 6);
        Play.Do("release hold", "wait 0.1");
        int released = held;
        Play.Do("press hold");
        // Leaving the button while it is pressed ends the hold, so only one more call follows.
        press.OnPointerExit(new PointerEventData());
        Play.Do("wait 0.1");
        Assert.Equal(released + 1, held);
        Assert.Equal(3, exits);

        ButtonDown down = new GameObject("tap").AddComponent<ButtonDown>();
        int taps = 0;
        Host.Wired(down, "m_voidEvent").AddListener(() => taps++);
        // ButtonDown fires once per press, however long the press is held.
        Play.Do("press tap", "wait 0.1");
        Assert.Equal(1, taps);
    }

    [Fact]
    public void AdjustPositionPutsObjectsOnEachCameraBorder()
    {
        Engine.Reset();
        MainCamera(1f);
        AdjustPosition[] adjusted = new AdjustPosition[4];
        EAdjustPosition[] borders = { EAdjustPosition.TOP, EAdjustPosition.BOTTOM, EAdjustPosition.LEFT, EAdjustPosition.RIGHT };
        for (int i = 0; i < 4; i++)
        {
            adjusted[i] = new GameObject("adjusted").AddComponent<AdjustPosition>();
            adjusted[i].transform.position = new Vector3(0.5f, 0.5f, 0f);
            adjusted[i].ePosition = borders[i];
            adjusted[i].offset = new Vector3(0f, -1f, 0f);
        }
        // The camera is at x 1 with size 5 and aspect 1280/720 ≈ 1.778, so the borders are y 5 and
        // -5 and x 1 − 8.889 = −7.889 and 1 + 8.889 = 9.889. The offset's −1 is added to y in all
        // four cases: TOP gives y 4, BOTTOM −6, and LEFT and RIGHT −0.5, while the other
        // coordinate stays 0.5.
        Engine.Frames(0.1f);
        Assert.Equal("(0.50, 4.00, 0.00)", adjusted[0].transform.position.ToString());
        Assert.Equal("(0.50, -6.00, 0.00)", adjusted[1].transform.position.ToString());
        Assert.Equal("(-7.89, -0.50, 0.00)", adjusted[2].transform.position.ToString());
        Assert.Equal("(9.89, -0.50, 0.00)", adjusted[3].transform.position.ToString());
    }

    [Fact]
    public void HelpersShowBackgroundLineTextsNpcHudAndGizmo()
    {
        Engine.Reset();
        GameBg background = new GameObject("bg").AddComponent<GameBg>();
        background.bg1 = new GameObject("bg1");
        background.bg2 = new GameObject("bg2");
        Line line = new GameObject("line").AddComponent<Line>();
        line.gameObject1 = new GameObject("end1");
        line.gameObject2 = new GameObject("end2");
        line.gameObject2.transform.position = new Vector3(1f, 2f, 0f);
        new GameObject("label").AddComponent<LocalizationText>().key = "guide_play_tip";
        // LocalizationText looks up its key into a Text, and LocalizationMeshText uses its
        // object's name as the key and fills a TextMesh.
        TextMesh mesh = new GameObject("coin_noenough").AddComponent<LocalizationMeshText>().GetComponent<TextMesh>();
        NPCMove npc = new GameObject("npc").AddComponent<NPCMove>();
        npc.moveDirection = 1;
        Engine.Frames(0.2f);
        // GameBg shows exactly one of its two backgrounds.
        Assert.True(background.bg1.activeSelf != background.bg2.activeSelf);
        LineRenderer renderer = line.GetComponent<LineRenderer>();
        // The line renderer's ends follow the two objects from frame to frame, and it is drawn
        // 0.05 wide.
        Assert.Equal("(1.00, 2.00, 0.00)", renderer.GetPosition(1).ToString());
        line.gameObject1.transform.position = new Vector3(-1f, 0f, 0f);
        Engine.Frame();
        Assert.Equal("(-1.00, 0.00, 0.00)", renderer.GetPosition(0).ToString());
        Assert.Equal(0.05f, renderer.startWidth);
        Assert.Equal("Watch a video for a free hint", Host.Find("label").GetComponent<Text>().text);
        Assert.Equal("Not enough coins", mesh.text);
        float walked = npc.transform.position.x;
        // Moving in direction 1 for 0.2 s takes the NPC past x 0.5; StopMove then holds it there.
        Assert.True(walked > 0.5f);
        npc.StopMove();
        Engine.Frames(0.2f);
        Assert.Equal(walked, npc.transform.position.x);

        HUDText hud = new GameObject("hud").AddComponent<HUDText>();
        hud.reduceSecRoot = new GameObject("root", typeof(RectTransform)).transform as RectTransform;
        hud.reduceSecText = new GameObject("text", typeof(RectTransform)).AddComponent<Text>();
        hud.reduceSecText.transform.SetParent(hud.reduceSecRoot);
        // ShowSec writes +5S in red. Over 0.8 s the text rises 30 units, from (1, 1) to (1, 31),
        // and changes to the end colour.
        hud.ShowSec(5, new Vector3(1f, 1f, 0f));
        Assert.Equal("+5S", hud.reduceSecText.text);
        Assert.Equal(Color.red, hud.reduceSecText.color);
        Engine.Frames(0.8f);
        Assert.Equal("(1.00, 31.00, 0.00)", hud.reduceSecText.transform.position.ToString());
        Assert.Equal(hud.reduceSecEndColor, hud.reduceSecText.color);

        GizmosSphere sphere = new GameObject("sphere").AddComponent<GizmosSphere>();
        sphere.transform.position = new Vector3(2f, 3f, 0f);
        // OnDrawGizmos draws a yellow sphere of radius 0.5 at the object's position, which the
        // stub's Gizmos records.
        Engine.Send(sphere.gameObject, "OnDrawGizmos");
        Assert.Equal(Color.yellow, Gizmos.color);
        Assert.Equal(0.5f, Gizmos.lastSphereRadius);
        Assert.Equal("(2.00, 3.00, 0.00)", Gizmos.lastSphereCenter.ToString());
    }
}
