/*
 * Shows a list of strings in a UI text one character at a time, and a key or left mouse click
 * moves to the next string. ShowMessage starts StartDialogue, which hands each string to a
 * DisplayString coroutine and waits on shared flags until that string is dismissed. A continue
 * icon or a stop icon shows when the reader may advance. After the last string the box hides and
 * resets.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DialogueBox : MonoBehaviour {
    public Text targetText;

    public GameObject dialogueObject;
    public float SecondsBetweenCharacters = 0.15f;
    public float CharacterRateMultiplier = 0.5f;
    public KeyCode DialogueInput = KeyCode.Return;

    private string[] DialogueStrings;
    /// <summary>
    /// _isStringBeingRevealed stays true while a string is on screen, including its wait for a
    /// press. _isPrinting is true only while it types.
    /// </summary>
    private bool _isStringBeingRevealed, _isDialoguePlaying, _isEndOfDialogue, _isPrinting;

    public GameObject ContinueIcon, StopIcon;

    void Start() {
        _Clear();
    }

    public bool IsAvailable() {
        return !_isDialoguePlaying;
    }

    public void ShowMessage(string[] dialogueStrings) {
        // A call made while dialogue plays is ignored, not queued.
        if (!_isDialoguePlaying) {
            _isDialoguePlaying = true;
            dialogueObject.SetActive(true);
            DialogueStrings = dialogueStrings;
            StartCoroutine(StartDialogue());
        }
    }

    public void Clear() {
        // Both coroutines are stopped first so neither can change the text or flags after the
        // reset.
        StopAllCoroutines();
        _Clear();
    }

    void _Clear() {
        HideIcons();
        targetText.text = string.Empty;
        dialogueObject.SetActive(false);
        _isStringBeingRevealed = false;
        _isEndOfDialogue = false;
        _isDialoguePlaying = false;
        _isPrinting = false;
    }

    IEnumerator StartDialogue() {
        int dialogueLength = DialogueStrings.Length;
        int currentDialogueIndex = 0;

        while (currentDialogueIndex < dialogueLength) {
            //check to see if there is still text to reveal, if not break
            if (!_isStringBeingRevealed) {
                _isStringBeingRevealed = true;
                // The index has already advanced, so reaching the length means this string is the
                // last and it gets the stop icon.
                StartCoroutine(DisplayString(DialogueStrings[currentDialogueIndex++]));

                if (currentDialogueIndex >= dialogueLength)
                    _isEndOfDialogue = true;
            }

            yield return 0;
        }

        //if there is a key input, close the dialogue box
        while (true) {
            // This loop starts right after the last string begins, so it runs while that string
            // prints. The printing check makes the box ignore presses during typing, and the first
            // press after typing ends closes it.
            if (GetKeyDown() && !_isPrinting)
                break;

            yield return 0;
        }

        //close the dialogue box
        _Clear();
    }

    //Displays the string that is passed in
    IEnumerator DisplayString(string stringToDisplay) {
        int stringLength = stringToDisplay.Length;
        int currentCharacterIndex = 0;

        //Reset dialogue stuff
        HideIcons();
        targetText.text = string.Empty;

        //reset _isPrinting
        _isPrinting = true;
        while (currentCharacterIndex < stringLength) {
            targetText.text += stringToDisplay[currentCharacterIndex];
            currentCharacterIndex++;
            // The last character needs no delay, so the loop ends as soon as it is added.
            if (currentCharacterIndex < stringLength) {
                //press down to "skip"
                if (GetKey()) {
                    // Holding the key or button shortens each delay. With the defaults, 0.15 s
                    // times 0.5 gives 0.075 s per character.
                    yield return new WaitForSeconds(SecondsBetweenCharacters * CharacterRateMultiplier);
                } else {
                    yield return new WaitForSeconds(SecondsBetweenCharacters);
                }
            } else break;
        }

        //done printing
        _isPrinting = false;

        //re-enable icon
        ShowIcon();

        while (true) {
            if (GetKeyDown())
                break;

            yield return 0;
        }

        HideIcons();

        // Clearing the flag lets StartDialogue start the next string on its next frame.
        _isStringBeingRevealed = false;
        targetText.text = string.Empty;
    }

    void HideIcons() {
        ContinueIcon.SetActive(false);
        StopIcon.SetActive(false);
    }

    void ShowIcon() {
        if (_isEndOfDialogue) {
            StopIcon.SetActive(true);
        } else {
            ContinueIcon.SetActive(true);
        }
    }

    bool GetKey() {
        return (Input.GetKey(DialogueInput) || Input.GetMouseButton(0));
    }

    bool GetKeyDown() {
        return (Input.GetKeyDown(DialogueInput) || Input.GetMouseButtonDown(0));
    }
}
