using UnityEngine;

/// <summary>
/// Fires the base trigger when a 2D collision or trigger contact begins with an object named
/// targetName or targetName2, both "Unit" by default. InitTrigger runs on Start and sets
/// triggerMaxCount to int.MaxValue, which replaces any limit set in the Inspector. Every contact
/// logs the other object's name as an error.
/// </summary>
[RequireComponent(typeof(Collider2D))]
public class TriggerCollision : TriggerBase {

    public string targetName = "Unit";

    public string targetName2 = "Unit";

    public override void InitTrigger() {
        base.InitTrigger();

        triggerMaxCount = int.MaxValue;
    }

    void OnCollisionEnter2D(Collision2D collision2d) {
        Debug.LogError("collision2d " + collision2d.gameObject.name);
        // Names are compared exactly, so a differently cased name or one with Unity's "(Clone)"
        // suffix does not match.
        if (collision2d.gameObject.name == targetName || collision2d.gameObject.name == targetName2) {
            OnTrigger();
        }
    }

    void OnTriggerEnter2D(Collider2D collider2d) {
        Debug.LogError("collider2d " + collider2d.gameObject.name);
        if (collider2d.gameObject.name == targetName || collider2d.gameObject.name == targetName2) {
            OnTrigger();
        }
    }
}
