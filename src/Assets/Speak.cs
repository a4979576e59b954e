/*
 * Opens the dialogue box with these messages while a Player-tagged collider stays in this trigger,
 * and clears the box when it leaves.
 */
using UnityEngine;

public class Speak : MonoBehaviour {
    public DialogueBox dialogueBox;
    public string[] messages;

    bool _showing;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnTriggerStay(Collider other) {
        // _showing stops the box from replaying the messages after it finishes and becomes
        // available again, until the player exits.
        if (other.CompareTag("Player") && dialogueBox.IsAvailable() && !_showing)
        {
            _showing = true;
            dialogueBox.ShowMessage(messages);
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.CompareTag("Player"))
        {
            _showing = false;
            dialogueBox.Clear();
        }
    }
}
