/*
 * Runs the options screen. At start it loads saved effect, control, tutorial and volume settings
 * from PlayerPrefs, shows them as checkboxes and a slider, then hides itself until turnOnOptions
 * is called. While active, Update moves a highlighted cursor through eight rows with stick or
 * keys, applies the selected row on confirm and moves the volume slider. Each change is written
 * straight back to PlayerPrefs and broadcast to cam as updateEffects or updateVolume. Confirming
 * the last row runs backToMenu, which hides the screen and broadcasts turnOnMenu to menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class optionsManager : MonoBehaviour
{
    public GUIText optionsTitle;
    public GUIText sunshaft;
    public GUITexture sunshaftBox;
    public GUIText bloom;
    public GUITexture bloomBox;
    public GUIText vignette;
    public GUITexture vignetteBox;
    public GUIText swipe;
    public GUITexture swipeBox;
    public GUIText button;
    public GUITexture buttonBox;
    public GUIText tutorial;
    public GUITexture tutorialBox;
    public GUIText volumeText;
    public GUITexture volumeBg;
    public GUITexture volumeSlider;
    public GUITexture back;
    /// <summary>
    /// cam receives the updateEffects and updateVolume broadcasts; menu receives turnOnMenu when
    /// the screen closes.
    /// </summary>
    public GameObject cam;
    public GUIText version;
    public Texture checkOff;
    public Texture checkOn;
    public GameObject menu;

    /// <summary>
    /// Cached copies of the saved PlayerPrefs ints. For every setting except buttonSet, 0 shows
    /// checkOn and 1 shows checkOff; buttonSet is drawn the other way round.
    /// </summary>
    private int bloomSet;
    private int vignetteSet;
    private int sunshaftSet;
    private int swipeSet;
    private int buttonSet;
    private int tutorialSet;
    /// <summary>
    /// The volume doubles as the slider's local x, kept between -0.225 and 0.225.
    /// </summary>
    private float volumeSet;
    /// <summary>
    /// Selected row, 1 to 8: sunshaft, bloom, vignette, swipe, button, tutorial, volume, back.
    /// </summary>
    private int controllerPos;
    /// <summary>
    /// Stick latches: a tilt moves the cursor or slider once, and the next step needs the axis to
    /// leave that direction first.
    /// </summary>
    private bool canMoveDown;
    private bool canMoveUp;
    private bool canMoveLeft;
    private bool canMoveRight;
    /// <summary>
    /// Update ignores all input while this is false.
    /// </summary>
    private bool usingOptions;
    /// <summary>
    /// Last slider x that was saved and broadcast, so a save happens only when the slider actually
    /// moves.
    /// </summary>
    private float lastVolumePos;
    private float volumePos;
    private bool canShadow;

    public optionsManager()
    {
        controllerPos = 1;
        canMoveDown = true;
        canMoveUp = true;
        canMoveLeft = true;
        canMoveRight = true;
        usingOptions = true;
        canShadow = true;
    }

    public virtual void Start()
    {
        // On a first run (firstTimeLoaded reads 0) the effect keys are set to 1, which the
        // checkboxes show as unchecked; otherwise only grainSet, dofSet and contrastSet are forced
        // to 1.
        if (PlayerPrefs.GetInt("firstTimeLoaded") == 0)
        {
            PlayerPrefs.SetInt("dofSet", 1);
            PlayerPrefs.SetInt("bloomSet", 1);
            PlayerPrefs.SetInt("sunshaftSet", 1);
            PlayerPrefs.SetInt("contrastSet", 1);
            PlayerPrefs.SetInt("vignetteSet", 1);
            PlayerPrefs.SetInt("grainSet", 1);
            canShadow = false;
        }
        else
        {
            PlayerPrefs.SetInt("grainSet", 1);
            PlayerPrefs.SetInt("dofSet", 1);
            PlayerPrefs.SetInt("contrastSet", 1);
        }

        // PlayerPrefs.GetInt returns 0 for keys never written, so on a fresh install tutorialSet,
        // swipeSet and buttonSet start at 0: tutorial and swipe checked, button unchecked.
        bloomSet = PlayerPrefs.GetInt("bloomSet");
        sunshaftSet = PlayerPrefs.GetInt("sunshaftSet");
        vignetteSet = PlayerPrefs.GetInt("vignetteSet");
        tutorialSet = PlayerPrefs.GetInt("tutorialSet");
        swipeSet = PlayerPrefs.GetInt("swipeSet");
        buttonSet = PlayerPrefs.GetInt("buttonSet");

        // Volume is read back only when firstTimeLoaded is exactly 1; any other value resets it to
        // 0.225, the slider's right end.
        if (PlayerPrefs.GetInt("firstTimeLoaded") == 1)
            volumeSet = PlayerPrefs.GetFloat("volumeSet");
        else
        {
            PlayerPrefs.SetFloat("volumeSet", 0.225f);
            volumeSet = PlayerPrefs.GetFloat("volumeSet");
        }

        // Placing the slider at the volume restores the saved level; seeding lastVolumePos from it
        // keeps the first Update from re-saving and re-broadcasting an unchanged value.
        Vector3 v = volumeSlider.transform.localPosition;
        v.x = volumeSet;
        volumeSlider.transform.localPosition = v;

        lastVolumePos = volumeSlider.transform.localPosition.x;

        // Textures are set before hiding; turnOffOptions only disables elements, so the boxes are
        // already correct when turnOnOptions shows them.
        initialOptionsUpdate();
        turnOffOptions();
    }

    public virtual void Update()
    {
        if (usingOptions)
        {
            // A positive p1vertical moves the cursor down to a higher row number; thanks to the
            // latch, holding the stick moves one row, and the cursor stops at 8 instead of
            // wrapping.
            if (Input.GetAxis("p1vertical") > 0 && canMoveDown)
            {
                canMoveDown = false;
                if (controllerPos < 8)
                {
                    controllerPos++;
                    updatePos();
                }
            }
            if (!(Input.GetAxis("p1vertical") > 0))
                canMoveDown = true;
            if (Input.GetAxis("p1vertical") < 0 && canMoveUp)
            {
                canMoveUp = false;
                if (controllerPos > 1)
                {
                    controllerPos--;
                    updatePos();
                }
            }
            if (!(Input.GetAxis("p1vertical") < 0))
                canMoveUp = true;
            // GetButtonDown fires once per press, so the key paths need no latch; key1jump moves
            // up here.
            if (Input.GetButtonDown("key1down") && controllerPos < 8)
            {
                controllerPos++;
                updatePos();
            }
            if (Input.GetButtonDown("key1jump") && controllerPos > 1)
            {
                controllerPos--;
                updatePos();
            }
            // Confirm acts on release. Rows 1 to 6 change a setting, rows 7 and 8 only cause an
            // updateEffects broadcast, and row 8 also starts the return to the menu.
            if (Input.GetButtonUp("p1jump") || Input.GetButtonUp("key1skill"))
            {
                if (controllerPos >= 1 && controllerPos <= 8)
                    updateCheckbox(controllerPos);
                if (controllerPos == 8)
                    StartCoroutine(backToMenu());
            }
            // Left and right move the slider only while row 7 is selected, 0.045 per press or
            // tilt, so the full 0.45 range takes ten steps.
            if (Input.GetButtonDown("key1left") && controllerPos == 7)
            {
                Vector3 v = volumeSlider.transform.localPosition;
                v.x = volumeSlider.transform.localPosition.x - 0.045f;
                volumeSlider.transform.localPosition = v;
            }
            if (Input.GetButtonDown("key1right") && controllerPos == 7)
            {
                Vector3 v = volumeSlider.transform.localPosition;
                v.x = volumeSlider.transform.localPosition.x + 0.045f;
                volumeSlider.transform.localPosition = v;
            }
            if (Input.GetAxis("p1horizontal") < 0 && canMoveLeft)
            {
                canMoveLeft = false;
                if (controllerPos == 7)
                {
                    Vector3 v = volumeSlider.transform.localPosition;
                    v.x = volumeSlider.transform.localPosition.x - 0.045f;
                    volumeSlider.transform.localPosition = v;
                }
            }
            if (!(Input.GetAxis("p1horizontal") < 0))
                canMoveLeft = true;
            if (Input.GetAxis("p1horizontal") > 0 && canMoveRight)
            {
                canMoveRight = false;
                if (controllerPos == 7)
                {
                    Vector3 v = volumeSlider.transform.localPosition;
                    v.x = volumeSlider.transform.localPosition.x + 0.045f;
                    volumeSlider.transform.localPosition = v;
                }
            }
            if (!(Input.GetAxis("p1horizontal") > 0))
                canMoveRight = true;
            // Clamping after every move keeps x within range: at 0.2 a step right gives 0.245,
            // which is cut back to 0.225.
            if (volumeSlider.transform.localPosition.x > 0.225f)
            {
                Vector3 v = volumeSlider.transform.localPosition;
                v.x = 0.225f;
                volumeSlider.transform.localPosition = v;
            }
            if (volumeSlider.transform.localPosition.x < -0.225f)
            {
                Vector3 v = volumeSlider.transform.localPosition;
                v.x = -0.225f;
                volumeSlider.transform.localPosition = v;
            }
            volumePos = volumeSlider.transform.localPosition.x;
            // The exact comparison means nothing is saved or broadcast while the slider stays put,
            // including when a step is fully undone by the clamp.
            if (volumePos != lastVolumePos)
            {
                PlayerPrefs.SetFloat("volumeSet", volumePos);
                lastVolumePos = volumePos;
                cam.BroadcastMessage("updateVolume", volumePos, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Sets each checkbox texture from the cached values without saving or broadcasting; with
    /// swipeSet and buttonSet equal, exactly one of the two control boxes is checked.
    /// </summary>
    public virtual void initialOptionsUpdate()
    {
        if (sunshaftSet == 0)
            sunshaftBox.texture = checkOn;
        else
            sunshaftBox.texture = checkOff;
        if (bloomSet == 0)
            bloomBox.texture = checkOn;
        else
            bloomBox.texture = checkOff;
        if (vignetteSet == 0)
            vignetteBox.texture = checkOn;
        else
            vignetteBox.texture = checkOff;
        if (swipeSet == 0)
            swipeBox.texture = checkOn;
        else
            swipeBox.texture = checkOff;
        if (buttonSet == 0)
            buttonBox.texture = checkOff;
        else
            buttonBox.texture = checkOn;
        if (tutorialSet == 0)
            tutorialBox.texture = checkOn;
        else
            tutorialBox.texture = checkOff;
    }

    /// <summary>
    /// Waits 0.05 seconds before hiding the screen and broadcasting turnOnMenu; usingOptions stays
    /// true during the wait, so Update still handles input meanwhile.
    /// </summary>
    public virtual IEnumerator backToMenu()
    {
        yield return new WaitForSeconds(0.05f);
        turnOffOptions();
        menu.BroadcastMessage("turnOnMenu", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Resets every row to its neutral colours and the cursor to row 1 without calling updatePos,
    /// so no row is highlighted until the first move.
    /// </summary>
    public virtual void turnOnOptions()
    {
        usingOptions = true;
        controllerPos = 1;
        sunshaft.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
        sunshaftBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        bloom.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
        bloomBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        vignette.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
        vignetteBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        swipe.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
        swipeBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        button.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
        buttonBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        tutorial.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
        tutorialBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        volumeText.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
        volumeBg.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        volumeSlider.GetComponent<GUITexture>().color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
        back.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        GetComponent<GUITexture>().enabled = true;
        optionsTitle.GetComponent<GUIText>().enabled = true;
        sunshaft.enabled = true;
        sunshaftBox.enabled = true;
        bloom.enabled = true;
        bloomBox.enabled = true;
        vignette.enabled = true;
        vignetteBox.enabled = true;
        swipe.enabled = true;
        swipeBox.enabled = true;
        button.enabled = true;
        buttonBox.enabled = true;
        tutorial.enabled = true;
        tutorialBox.enabled = true;
        volumeText.enabled = true;
        volumeBg.enabled = true;
        volumeSlider.enabled = true;
        version.enabled = true;
        back.enabled = true;
    }

    /// <summary>
    /// Hides every element and stops input handling; the stored settings and slider position are
    /// left as they are.
    /// </summary>
    public virtual void turnOffOptions()
    {
        usingOptions = false;
        controllerPos = 1;
        GetComponent<GUITexture>().enabled = false;
        optionsTitle.GetComponent<GUIText>().enabled = false;
        sunshaft.enabled = false;
        sunshaftBox.enabled = false;
        bloom.enabled = false;
        bloomBox.enabled = false;
        vignette.enabled = false;
        vignetteBox.enabled = false;
        swipe.enabled = false;
        swipeBox.enabled = false;
        button.enabled = false;
        buttonBox.enabled = false;
        tutorial.enabled = false;
        tutorialBox.enabled = false;
        volumeText.enabled = false;
        volumeBg.enabled = false;
        volumeSlider.enabled = false;
        version.enabled = false;
        back.enabled = false;
    }

    /// <summary>
    /// Paints every row neutral first, then highlights only the row matching controllerPos, so at
    /// most one row looks selected; row 7 highlights its label, bar and slider, and row 8 only the
    /// back texture.
    /// </summary>
    public virtual void updatePos()
    {
        sunshaft.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
        sunshaftBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        bloom.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
        bloomBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        vignette.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
        vignetteBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        swipe.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
        swipeBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        button.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
        buttonBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        tutorial.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
        tutorialBox.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        volumeText.GetComponent<GUIText>().color = new Vector4(1f, 1f, 1f, 1f);
        volumeBg.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        volumeSlider.GetComponent<GUITexture>().color = new Vector4(0.25f, 0.25f, 0.25f, 0.5f);
        back.GetComponent<GUITexture>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
        if (controllerPos == 1)
        {
            sunshaft.GetComponent<GUIText>().color = new Vector4(0, 0.5f, 1f, 1f);
            sunshaftBox.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1f, 0.5f);
        }
        if (controllerPos == 2)
        {
            bloom.GetComponent<GUIText>().color = new Vector4(0, 0.5f, 1f, 1f);
            bloomBox.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1f, 0.5f);
        }
        if (controllerPos == 3)
        {
            vignette.GetComponent<GUIText>().color = new Vector4(0, 0.5f, 1f, 1f);
            vignetteBox.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1f, 0.5f);
        }
        if (controllerPos == 4)
        {
            swipe.GetComponent<GUIText>().color = new Vector4(0, 0.5f, 1f, 1f);
            swipeBox.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1f, 0.5f);
        }
        if (controllerPos == 5)
        {
            button.GetComponent<GUIText>().color = new Vector4(0, 0.5f, 1f, 1f);
            buttonBox.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1f, 0.5f);
        }
        if (controllerPos == 6)
        {
            tutorial.GetComponent<GUIText>().color = new Vector4(0, 0.5f, 1f, 1f);
            tutorialBox.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1f, 0.5f);
        }
        if (controllerPos == 7)
        {
            volumeText.GetComponent<GUIText>().color = new Vector4(0, 0.5f, 1f, 1f);
            volumeBg.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1f, 0.5f);
            volumeSlider.GetComponent<GUITexture>().color = new Vector4(0, 0.125f, 0.25f, 0.5f);
        }
        if (controllerPos == 8)
            back.GetComponent<GUITexture>().color = new Vector4(0, 0.25f, 1f, 0.5f);
    }

    /// <summary>
    /// Rows 1 to 3 and 6 flip between 0 and 1 and save the key: bloomSet 1 becomes 0, and bloomBox
    /// then shows checkOn.
    /// </summary>
    public virtual void updateCheckbox(int pos)
    {
        if (pos == 1)
        {
            if (sunshaftSet == 0)
            {
                sunshaftSet = 1;
                sunshaftBox.texture = checkOff;
            }
            else
            {
                sunshaftSet = 0;
                sunshaftBox.texture = checkOn;
            }
            PlayerPrefs.SetInt("sunshaftSet", sunshaftSet);
        }
        if (pos == 2)
        {
            if (bloomSet == 0)
            {
                bloomSet = 1;
                bloomBox.texture = checkOff;
            }
            else
            {
                bloomSet = 0;
                bloomBox.texture = checkOn;
            }
            PlayerPrefs.SetInt("bloomSet", bloomSet);
        }
        if (pos == 3)
        {
            if (vignetteSet == 0)
            {
                vignetteSet = 1;
                vignetteBox.texture = checkOff;
            }
            else
            {
                vignetteSet = 0;
                vignetteBox.texture = checkOn;
            }
            PlayerPrefs.SetInt("vignetteSet", vignetteSet);
        }
        // Rows 4 and 5 work as a radio pair: row 4 sets both keys to 0 (swipe checked), row 5 sets
        // both to 1 (button checked), and confirming the current choice changes nothing.
        if (pos == 4)
        {
            swipeSet = 0;
            swipeBox.texture = checkOn;
            buttonSet = 0;
            buttonBox.texture = checkOff;
            PlayerPrefs.SetInt("swipeSet", swipeSet);
            PlayerPrefs.SetInt("buttonSet", buttonSet);
        }
        if (pos == 5)
        {
            swipeSet = 1;
            swipeBox.texture = checkOff;
            buttonSet = 1;
            buttonBox.texture = checkOn;
            PlayerPrefs.SetInt("swipeSet", swipeSet);
            PlayerPrefs.SetInt("buttonSet", buttonSet);
        }
        if (pos == 6)
        {
            if (tutorialSet == 0)
            {
                tutorialSet = 1;
                tutorialBox.texture = checkOff;
            }
            else
            {
                tutorialSet = 0;
                tutorialBox.texture = checkOn;
            }
            PlayerPrefs.SetInt("tutorialSet", tutorialSet);
        }
        // Broadcast for every pos, including 7 and 8, where no setting changes.
        cam.BroadcastMessage("updateEffects", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Main()
    {
    }
}
