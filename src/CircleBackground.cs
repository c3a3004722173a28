/*
 * Builds a flat ring-shaped mesh with a gradient-textured material whose texture offset scrolls
 * endlessly, then fades that material in and out on request. Init must run before DisplayMesh or
 * HideMesh, because it creates the renderer, a per-instance copy of the menu's base material and
 * the MaterialController that the fade tweens drive by its MainColor property. The hide tween
 * disables the renderer when it completes.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;

public class CircleBackground : MonoBehaviour
{
    /// <summary>
    /// Built around theMaterial in Init; the display and hide tweens animate its MainColor property
    /// by name.
    /// </summary>
    public LanguageMenu.MaterialController circleMaterialController;
    public void Init(float radius)
    {
        gameObject.AddComponent<MeshFilter>().mesh = CreateMesh(radius);
        theRenderer = gameObject.AddComponent<MeshRenderer>();
        theMaterial = new Material(LanguageMenu.instance.BaseShimMaterial);
        theMaterial.mainTexture = LanguageMenu.instance.GradientTexture;
        circleMaterialController = new LanguageMenu.MaterialController(theMaterial);

        // Starts fully transparent with the renderer off, so nothing shows until DisplayMesh runs.
        theMaterial.color = new Color(0.15625f, 0.1953125f, 0.44921875f, 0f);
        theRenderer.material = theMaterial;
        theRenderer.enabled = false;

        // currUV is tweened linearly from (1, 1, 0) to zero every 2 seconds, restarting forever,
        // and UpdateUVs copies it into the texture offset on each update, so the gradient keeps
        // scrolling.
        TweenParms uvParms = new TweenParms();
        uvParms.Prop("currUV", new Vector3(0f, 0f, 0f));
        uvParms.Ease(EaseType.Linear);
        uvParms.Loops(-1, LoopType.Restart);
        uvParms.OnUpdate(UpdateUVs);
        uvTween = HOTween.To(this, 2f, uvParms);
    }

    void UpdateUVs()
    {
        theMaterial.mainTextureOffset = new Vector2(currUV.x, currUV.y);
    }

    private Mesh theMesh;
    private MeshRenderer theRenderer;
    /// <summary>
    /// Vertex 0 is the center, 1 to 144 form an inner ring at 0.6 of the radius, and 145 to 288
    /// form the outer ring at full radius. The first 432 indices fan from the center to the inner
    /// ring, and the other 864 give two triangles per segment between the rings. Texture
    /// coordinates run from (0,0) through (0.6,0.6) to (1,1).
    /// </summary>
    private Mesh CreateMesh(float radius)
    {
        theMesh = new Mesh();

        int num_outer_pts = 144;
        Vector3[] verticies = new Vector3[num_outer_pts * 2 + 1];
        int[] indices = new int[num_outer_pts * 3 + num_outer_pts * 6];
        Vector2[] texCoords = new Vector2[num_outer_pts * 2 + 1];
        Color[] colors = new Color[num_outer_pts * 2 + 1];
        Vector3[] normals = new Vector3[num_outer_pts * 2 + 1];

        verticies[0] = Vector3.zero;
        texCoords[0] = Vector2.zero;
        colors[0] = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        normals[0] = new Vector3(0f, 0f, -1f);
        for(int i = 0; i < num_outer_pts; i++)
        {
            float degStep = 360f / num_outer_pts;
            float currDeg = i * degStep;
            float radiansInDeg = currDeg * Mathf.Deg2Rad;
            verticies[i + 1] = new Vector3(Mathf.Cos(radiansInDeg), Mathf.Sin(radiansInDeg), 0f) * radius * 0.6f;
            texCoords[i + 1] = new Vector2(0.6f, 0.6f);
            colors[i + 1] = new Color(0.5f, 0.5f, 0.5f, 0.7f);
            normals[i + 1] = new Vector3(0f, 0f, -1f);

            indices[i * 3] = 0;
            int nextIndex = i + 2;
            // Closes the ring: for i = 143, i + 2 = 145 would be the first outer vertex, so 145 %
            // 144 = 1 wraps back to the first inner point.
            if(i == num_outer_pts - 1)
            {
                nextIndex = nextIndex % num_outer_pts;
            }

            indices[i * 3 + 1] = nextIndex;
            indices[i * 3 + 2] = i + 1;
        }

        for(int i = 0; i < num_outer_pts; i++)
        {
            float degStep = 360f / num_outer_pts;
            float currDeg = i * degStep;
            float radiansInDeg = currDeg * Mathf.Deg2Rad;
            verticies[num_outer_pts + i + 1] = new Vector3(Mathf.Cos(radiansInDeg), Mathf.Sin(radiansInDeg), 0f) * radius;
            texCoords[num_outer_pts + i + 1] = Vector2.one;
            colors[num_outer_pts + i + 1] = new Color(0.5f, 0.5f, 0.5f, 0.75f);
            normals[num_outer_pts + i + 1] = new Vector3(0f, 0f, -1f);

            int nextIndex = i + 2;
            if(i == num_outer_pts - 1)
            {
                nextIndex = nextIndex % num_outer_pts;
            }

            // For i = 0 these are (145, 1, 146) and (2, 146, 1); for i = 143 the wrap gives (288,
            // 144, 145) and (1, 145, 144).
            indices[num_outer_pts * 3 + i * 6] = num_outer_pts + i + 1;
            indices[num_outer_pts * 3 + i * 6 + 1] = i + 1;
            indices[num_outer_pts * 3 + i * 6 + 2] = num_outer_pts + nextIndex;

            indices[num_outer_pts * 3 + i * 6 + 3] = nextIndex;
            indices[num_outer_pts * 3 + i * 6 + 4] = num_outer_pts + nextIndex;
            indices[num_outer_pts * 3 + i * 6 + 5] = i + 1;
        }

        theMesh.vertices = verticies;
        theMesh.triangles = indices;
        theMesh.uv = texCoords;
        theMesh.colors = colors;
        theMesh.normals = normals;

        return theMesh;
    }

    public void DisplayMesh(float delay)
    {
        // Stops any running display or hide tween first, so only one tween drives MainColor at a
        // time.
        if(activeTween != null)
        {
            activeTween.Kill();
        }
        theRenderer.enabled = true;
        // Resets alpha to zero so each display fades in from transparent over 0.5 seconds after
        // the delay.
        theMaterial.color = new Color(0.15625f, 0.1953125f, 0.44921875f, 0f);
        TweenParms displayBoardParms = new TweenParms();
        displayBoardParms.Prop("MainColor", new Color(0.15625f, 0.1953125f, 0.44921875f, 1f));
        displayBoardParms.Ease(EaseType.EaseOutCubic);
        displayBoardParms.Delay(delay);
        activeTween = HOTween.To(circleMaterialController, 0.5f, displayBoardParms);
    }

    void DisplayStarted()
    {
        theRenderer.enabled = true;
    }

    public void HideMesh(float delay)
    {
        TweenParms hideBoardParms = new TweenParms();
        hideBoardParms.Prop("MainColor", new Color(0.15625f, 0.1953125f, 0.44921875f, 0f));
        hideBoardParms.Ease(EaseType.EaseOutCubic);
        hideBoardParms.OnComplete(HideComplete);
        hideBoardParms.Delay(delay);
        activeTween = HOTween.To(circleMaterialController, 0.5f, hideBoardParms);
    }

    void HideComplete()
    {
        theRenderer.enabled = false;
    }

    /// <summary>
    /// Holds the latest display or hide tween so DisplayMesh can kill it.
    /// </summary>
    private Tweener activeTween;
    [HideInInspector]
    public Material theMaterial;
    private Tweener uvTween;
    [HideInInspector]
    public Vector3 currUV = Vector2.one;
}
