/*
 * Plays a splash animation, then hands over to the title menu, with one instance kept alive across
 * level loads. Awake finds the camera, logo, words and fader children by name and records their
 * rest transforms. Start sets the opening pose and begins a callback chain: the logo spins in,
 * then slides while the words are revealed, a 0.75 second pause follows, and the screen fades to
 * black and back. StartGameRoutine, run as the fade-out begins, starts the title and deactivates
 * this object. Any key or touch during play kills the tweens and jumps straight to
 * StartGameRoutine.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class SplashManager : MonoBehaviour
{
    private static SplashManager instance = null;
    public static SplashManager Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        // A second instance destroys its own object, leaving the first as Instance.
        if(instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);

        // Children are matched by exact name; a child not found leaves its fields unset.
        foreach(Transform childTransform in transform)
        {
            if(childTransform.gameObject.name == "Main Camera")
            {
                theCamera = childTransform.gameObject.GetComponent<Camera>();
                // Random.Range with ints excludes the upper bound, so any of the five colors can
                // be picked.
                theCamera.backgroundColor = backgroundColors[Random.Range(0, backgroundColors.Length)];
            }
            else if(childTransform.gameObject.name == "Logo")
            {
                logoTransform = childTransform;
                logoRestScale = childTransform.localScale;
                logoRestPosition = childTransform.localPosition;
                logoRenderer = childTransform.gameObject.GetComponent<MeshRenderer>();
            }
            else if(childTransform.gameObject.name == "Industry")
            {
                wordsTransform = childTransform;
                wordsRestScale = childTransform.localScale;
                wordsRestPosition = childTransform.localPosition;
                wordsRenderer = childTransform.gameObject.GetComponent<MeshRenderer>();
                wordsMaterial = wordsRenderer.material;
            }
            else if(childTransform.gameObject.name == "BlackFader")
            {
                blackRenderer = childTransform.gameObject.GetComponent<MeshRenderer>();
                blackMaterial = blackRenderer.material;
            }
        }
    }

    void Start()
    {
        blackRenderer.enabled = false;

        // Words start at 0.001 x scale, shifted right by half their rest width. Position and scale
        // tween linearly together, so position.x + scale.x / 2 stays near wordsRestPosition.x +
        // wordsRestScale.x / 2, and the words grow leftward from a fixed right edge.
        wordsTransform.localScale = new Vector3(0.001f, wordsRestScale.y, wordsRestScale.z);
        wordsRenderer.enabled = false;
        wordsTransform.localPosition = wordsRestPosition + new Vector3(wordsRestScale.x * 0.5f, 0f, 0f);

        // The logo starts 700 units right, at twelve times rest scale and rotated to 345 degrees;
        // the first tween shrinks it and turns it 15 degrees to 360.
        logoTransform.localEulerAngles = new Vector3(0f, 0f, 345f);
        logoTransform.localPosition = logoRestPosition + new Vector3(700f, 0f, 0f);
        logoTransform.localScale = logoRestScale * 12f;
        logoRenderer.enabled = false;

        // The visible u range starts at 1 to 1.001 and is tweened to 0 to 1, revealing the texture
        // from the right in step with the scale.
        wordsMaterial.mainTextureScale = new Vector2(0.001f, 1f);
        wordsMaterial.mainTextureOffset = new Vector2(1f, 0f);

        TweenParms parms = new TweenParms();
        parms.Prop("localScale", logoRestScale);
        parms.Prop("localEulerAngles", new Vector3(0f, 0f, 360f));
        parms.Ease(EaseType.Linear);
        parms.OnComplete(LogoRotateInComplete);
        parms.OnStart(LogoRotateStart);
        parms.Delay(0.5f);
        logoTween = HOTween.To(logoTransform, 0.125f, parms);
    }

    void LogoRotateStart()
    {
        logoRenderer.enabled = true;
    }

    void LogoRotateInComplete()
    {
        TweenParms parms = new TweenParms();
        parms.Prop("localPosition", logoRestPosition);
        parms.Ease(EaseType.Linear);
        parms.OnComplete(LogoSwipeComplete);
        // The words start 0.04 seconds after the logo slide yet finish at 0.405 seconds, before
        // the logo's 0.425.
        parms.Delay(0.025f);
        logoTween = HOTween.To(logoTransform, 0.4f, parms);

        TweenParms wordParms = new TweenParms();
        wordParms.Prop("localPosition", wordsRestPosition);
        wordParms.Prop("localScale", wordsRestScale);
        wordParms.Ease(EaseType.Linear);
        wordParms.OnStart(WordsScaleStart);
        wordParms.Delay(0.065f);
        wordsTween = HOTween.To(wordsTransform, 0.34f, wordParms);

        TweenParms wordMaterialParms = new TweenParms();
        wordMaterialParms.Prop("mainTextureScale", Vector2.one);
        wordMaterialParms.Prop("mainTextureOffset", Vector2.zero);
        wordMaterialParms.Ease(EaseType.Linear);
        wordMaterialParms.Delay(0.065f);
        materialTween = HOTween.To(wordsMaterial, 0.34f, wordMaterialParms);
    }

    void WordsScaleStart()
    {
        wordsRenderer.enabled = true;
    }

    void LogoSwipeComplete()
    {
        // Invoked by name so Update can cancel it if the player skips.
        Invoke("FadeToBlack", 0.75f);
    }

    void FadeToBlack()
    {
        blackRenderer.enabled = true;
        // blackFadeColor is tweened by name, and UpdateBlack copies it into the material's _Color
        // on each update.
        blackFadeColor.a = 0f;
        blackMaterial.SetColor("_Color", blackFadeColor);

        TweenParms parms = new TweenParms();
        parms.Prop("blackFadeColor", new Color(0f, 0f, 0f, 1f));
        parms.Ease(EaseType.EaseInOutSine);
        parms.OnComplete(FadeToGame);
        parms.OnUpdate(UpdateBlack);

        blackTween = HOTween.To(this, 0.25f, parms);
    }

    void FadeToGame()
    {
        // The camera stops filling the screen with its background color, so what was drawn before
        // it shows as the black fades.
        theCamera.clearFlags = CameraClearFlags.Depth;
        wordsRenderer.enabled = false;
        logoRenderer.enabled = false;

        TweenParms parms = new TweenParms();
        parms.Prop("blackFadeColor", new Color(0f, 0f, 0f, 0f));
        parms.Ease(EaseType.EaseInOutSine);
        parms.OnComplete(FadeOutComplete);
        parms.OnStart(StartGameRoutine);
        parms.OnUpdate(UpdateBlack);

        blackTween = HOTween.To(this, 0.25f, parms);
    }

    [HideInInspector]
    public Color blackFadeColor = Color.black;
    void UpdateBlack()
    {
        blackMaterial.SetColor("_Color", blackFadeColor);
    }

    void StartGameRoutine()
    {
        // Clearing playing stops Update from handling input; TitleStart is skipped when no
        // MenuLayer instance exists.
        playing = false;
        if(MenuLayer.instance != null) MenuLayer.instance.TitleStart();
        gameObject.SetActive(false);
    }

    void FadeOutComplete()
    {
        blackRenderer.enabled = false;
    }

    bool playing = true;
    bool touched = false;
    void Update()
    {
        if(playing)
        {
            // touched makes the skip run once: it cancels the pending fade, kills each existing
            // tween, hides all splash renderers and starts the title without fading.
            if(Input.anyKey || Input.touchCount > 0)
            {
                if(!touched)
                {
                    touched = true;
                    CancelInvoke("FadeToBlack");
                    if(logoTween != null)
                    {
                        logoTween.Kill();
                    }

                    if(wordsTween != null)
                    {
                        wordsTween.Kill();
                    }

                    if(materialTween != null)
                    {
                        materialTween.Kill();
                    }

                    if(blackTween != null)
                    {
                        blackTween.Kill();
                    }

                    theCamera.clearFlags = CameraClearFlags.Depth;
                    blackRenderer.enabled = false;
                    wordsRenderer.enabled = false;
                    logoRenderer.enabled = false;

                    StartGameRoutine();
                }
            }
        }
    }

    private Transform logoTransform;
    private Transform wordsTransform;

    private Vector3 logoRestScale;
    private Vector3 wordsRestScale;

    private Vector3 logoRestPosition;
    private Vector3 wordsRestPosition;

    private MeshRenderer logoRenderer;
    private MeshRenderer wordsRenderer;
    private Material wordsMaterial;

    private Tweener logoTween;
    private Tweener wordsTween;
    private Tweener materialTween;
    private Tweener blackTween;

    private MeshRenderer blackRenderer;
    private Material blackMaterial;

    private Color[] backgroundColors = new Color[]
        {
            new Color(0.84375f, 0.703125f, 0.10546875f, 1f),
            new Color(0.15234375f, 0.6640625f, 0.82421875f, 1f),
            new Color(0.84375f, 0.41796875f, 0.10546875f, 1f),
            new Color(0.1796875f, 0.78515625f, 0.140625f, 1f),
            new Color(0.86328125f, 0.35546875f, 0.65234375f, 1f),
        };
    private Camera theCamera;
}
