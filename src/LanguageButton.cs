/*
 * Drives one language choice in a circular menu: Init builds its flag sprite, label and click
 * collider, and clicks go to the owning LanguageMenu unless an ad is showing. Motion is a chain of
 * HOTween callbacks. MoveToCircle curves the button onto the circle's angle-zero point, and
 * OnCirclePosition then sweeps currAngle to a target angle while CircleUpdate places the button on
 * the circle. RetractThroughCircle sweeps back to zero, curves out to the local origin and
 * deactivates the object. MoveToCenterOfCircle goes to the circle center, then the origin, and
 * hands control back to the menu.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;

public class LanguageButton : MonoBehaviour
{
    /// <summary>
    /// Must run before any movement method, since it stores the transform, center and radius they
    /// all use.
    /// </summary>
    public void Init(TranslationManager.LANGUAGES theLanguage, string theText, string spriteName, LanguageMenu master, Vector3 theCircleCenter, float theCircleRadius)
    {
        theTransform = transform;
        language = theLanguage;
        theMaster = master;
        circleCenter = theCircleCenter;
        circleRadius = theCircleRadius;

        GameObject flagGo = new GameObject("Flag");
        flagGo.layer = gameObject.layer;
        flagGo.transform.parent = theTransform;
        flagGo.transform.localPosition = new Vector3(0f, 17.5f, 0f);
        flagSprite = flagGo.AddComponent<UISprite>();
        flagSprite.atlas = LanguageMenu.instance.languageAtlas;
        flagSprite.spriteName = spriteName;
        flagSprite.MakePixelPerfect();
        flagGo.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

        GameObject labelGo = new GameObject("Label");
        labelGo.layer = gameObject.layer;
        labelGo.transform.parent = theTransform;
        labelGo.transform.localPosition = new Vector3(0f, -32.5f, 0f);
        labelGo.transform.localScale = Vector3.one;
        theLabel = labelGo.AddComponent<UILabel>();
        theLabel.width = 110;
        theLabel.height = 30;
        theLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
        theLabel.fontSize = 22;
        theLabel.text = theText;
        // Arabic and Urdu text goes through ArabicFixer; both languages also take the UnicodeFont
        // branch below.
        if(theLanguage == TranslationManager.LANGUAGES.ARABIC || theLanguage == TranslationManager.LANGUAGES.URDU)
        {
            theLabel.text = ArabicSupport.ArabicFixer.Fix(theText);
        }
        // Bengali sets ambigiousFont, Punjabi gets its own bitmap font, the listed CJK,
        // Arabic-script and Hindi languages share UnicodeFont, and every other language gets the
        // first DefaultFont entry.
        if(theLanguage == TranslationManager.LANGUAGES.BENGALI)
        {
            theLabel.ambigiousFont = LanguageMenu.instance.BengaliFont;
        }
        else if(theLanguage == TranslationManager.LANGUAGES.PUNJABI)
        {
            theLabel.bitmapFont = LanguageMenu.instance.PunjabiFont;
        }
        else if(theLanguage == TranslationManager.LANGUAGES.SIMPLIFIEDCHINESE ||
            theLanguage == TranslationManager.LANGUAGES.TRADITIONALCHINESE ||
            theLanguage == TranslationManager.LANGUAGES.KOREAN ||
            theLanguage == TranslationManager.LANGUAGES.JAPANESE ||
            theLanguage == TranslationManager.LANGUAGES.URDU ||
            theLanguage == TranslationManager.LANGUAGES.ARABIC ||
            theLanguage == TranslationManager.LANGUAGES.HINDI)
        {
            theLabel.bitmapFont = LanguageMenu.instance.UnicodeFont;
        }
        else
        {
            theLabel.bitmapFont = LanguageMenu.instance.DefaultFont[0];
        }

        // The 100 by 100 trigger collider is the button's hit area for OnClick.
        BoxCollider bc = gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(100f, 100f, 1f);
        bc.center = Vector3.zero;
        bc.isTrigger = true;
    }

    void OnClick()
    {
        if(AdManager.Instance.isAdShowing())
        {
            return;
        }
        theMaster.ButtonClicked(this);
    }

    public void MoveToCircle(float delay, float targetAngle)
    {
        // The path ends on center + (radius, 0, 0), the spot where currAngle 0 places the button
        // in CircleUpdate.
        Vector3[] waypoints = new Vector3[]
        {
            circleCenter + new Vector3(circleRadius, circleRadius, 0f),
            circleCenter + new Vector3(circleRadius, 0f, 0f),
        };
        TweenParms moveParms = new TweenParms();
        moveParms.Prop("localPosition", new PlugVector3Path(waypoints, PathType.Curved));
        moveParms.OnStart(MoveToCircleStarts);
        // With SpeedBased, 5000 is a speed in units per second, so travel time scales with path
        // length.
        moveParms.SpeedBased(true);
        moveParms.Delay(delay);
        // The target angle reaches OnCirclePosition as the event's first parameter.
        moveParms.OnComplete(OnCirclePosition, targetAngle);
        activeTweener = HOTween.To(theTransform, 5000f, moveParms);
    }

    void MoveToCircleStarts()
    {
        gameObject.SetActive(true);
    }

    void OnCirclePosition(TweenEvent targetAngleParms)
    {
        float targetAngle = (float) targetAngleParms.parms[0];
        // Matches the angle-zero point the path ended on, so the sweep starts without a jump.
        currAngle = 0f;
        TweenParms moveAroundParms = new TweenParms();
        moveAroundParms.Prop("currAngle", targetAngle);
        moveAroundParms.SpeedBased(true);
        moveAroundParms.OnUpdate(CircleUpdate);
        activeTweener = HOTween.To(this, LanguageMenu.circleSpeed, moveAroundParms);
    }

    void CircleUpdate()
    {
        // Example: currAngle 90 gives circleCenter + (0, circleRadius, 0), since cos 90° = 0 and
        // sin 90° = 1.
        theTransform.localPosition = circleCenter + new Vector3(Mathf.Cos(currAngle * Mathf.Deg2Rad), Mathf.Sin(currAngle * Mathf.Deg2Rad), 0f) * circleRadius;
    }

    public void MoveToCenterOfCircle()
    {
        TweenParms moveParms = new TweenParms();
        moveParms.Prop("localPosition", circleCenter);
        moveParms.Ease(EaseType.Linear);
        moveParms.OnComplete(AtCenter);
        activeTweener = HOTween.To(theTransform, 0.125f, moveParms);
    }

    void AtCenter()
    {
        TweenParms pauseParms = new TweenParms();
        pauseParms.Prop("localPosition", Vector3.zero);
        pauseParms.Ease(EaseType.Linear);
        // The 0.5 second delay holds the button at the center before a 0.25 second move to the
        // local origin.
        pauseParms.Delay(0.5f);
        pauseParms.OnComplete(MoveComplete);
        activeTweener = HOTween.To(theTransform, 0.25f, pauseParms);
    }

    void MoveComplete()
    {
        // The menu accepts clicks again and turns off its shim only after the whole move has
        // finished.
        theMaster.AcceptClicks();
        theMaster.TurnOffShim();
    }

    public void RetractThroughCircle(float delay)
    {
        TweenParms moveAroundParms = new TweenParms();
        // Reverses the earlier sweep, taking currAngle back to 0 at LanguageMenu.circleSpeed per
        // second.
        moveAroundParms.Prop("currAngle", 0);
        moveAroundParms.SpeedBased(true);
        moveAroundParms.OnUpdate(CircleUpdate);
        moveAroundParms.Delay(delay);
        moveAroundParms.OnComplete(CircleRetractComplete);
        activeTweener = HOTween.To(this, LanguageMenu.circleSpeed, moveAroundParms);
    }

    void CircleRetractComplete()
    {
        Vector3[] waypoints = new Vector3[]
        {
            circleCenter + new Vector3(circleRadius, circleRadius, 0f),
            new Vector3(0f, 0f, 0f),
        };
        TweenParms moveParms = new TweenParms();
        moveParms.Prop("localPosition", new PlugVector3Path(waypoints, PathType.Curved));
        moveParms.SpeedBased(true);
        moveParms.OnComplete(AnimationComplete);
        activeTweener = HOTween.To(theTransform, 5000f, moveParms);
    }

    void AnimationComplete()
    {
        // MoveToCircle's start callback reactivates the object.
        gameObject.SetActive(false);
    }

    public TranslationManager.LANGUAGES GetLanguage()
    {
        return language;
    }

    [HideInInspector]
    public float currAngle;
    private UISprite flagSprite;
    private UILabel theLabel;
    private Transform theTransform;
    private LanguageMenu theMaster;
    private TranslationManager.LANGUAGES language;
    private Vector3 circleCenter;
    private float circleRadius;
    private Tweener activeTweener;
}
