/*
 * Lets the player paint in or scratch off a UI image with a selected bag item. InitTex builds a
 * working texture from the sprite, fully transparent for Draw or a full copy for Eraser, sums the
 * source alpha and binds the result to the material's "_RendTex". Pressing starts a stroke, Update
 * stamps along the pointer while it is held, and releasing measures the alpha. Once the completion
 * rate is passed, the operation is saved, the item used, the same-named mission method called and
 * the result frozen by Complete.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class UIDETB : OperationBase, IPointerDownHandler, IPointerUpHandler
{
    public enum DrawShape
    {
        Diamond,
        Circle,
    }
    public enum DrawType
    {
        Eraser,
        Draw
    }
    public DrawShape m_DrawShape = DrawShape.Circle;
    public DrawType m_DrawType;
    public Image m_Image;
    public Texture2D m_regionTex;
    /// <summary>
    /// Brush diameter in texture pixels. InitTex halves it to get the stamp radius, so 80 gives
    /// radius 40 and squared radius 1600.
    /// </summary>
    public int m_BrushScale = 80;
    /// <summary>
    /// Draw completes when painted alpha exceeds this share of the source alpha; Eraser completes
    /// when less than 1 minus this share remains.
    /// </summary>
    public float m_CompleteRate = 0.75f;
    protected Texture2D m_nowTex;
    protected RectTransform m_trans;
    protected Canvas m_canvas;
    protected bool m_isEnter;
    protected Vector2 m_startPos = Vector2.zero;
    protected Vector2 m_endPos = Vector2.zero;
    protected int m_radius;
    protected int m_halfRadius;
    protected int m_sqrRadius;
    protected float m_maxAlpha;
    protected Vector2 m_Ratio;
    protected Vector2 m_halfSizedelta;
    protected DrawShapeDelegate m_DrawShapeMethod;
    protected DrawTypeDelegate m_DrawTypeMethod;
    protected Window_Bag m_Bag;
    public override void Init()
    {
        m_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // A saved completed state skips texture setup and goes straight to the finished look.
        if (m_Value == 1)
        {
            Complete();
        }
        else
        {
            InitTex();
        }
    }

    public virtual void OnPointerDown(PointerEventData data)
    {
        if (m_Bag.IsSelect(m_NeedItemName))
        {
            // The stroke starts only when the press lands inside this rect; the resulting point is
            // local to the rect and relative to its pivot.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_trans, Input.mousePosition, m_canvas.worldCamera, out m_startPos))
            {
                m_DrawShapeMethod(m_startPos);
                m_isEnter = true;
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(m_FloatingTextId))
            {
                UIRoot.Instance.ShowTop(m_FloatingTextId);
            }
        }
    }

    public virtual void OnPointerUp(PointerEventData data)
    {
        if (!m_Bag.IsSelect(m_NeedItemName))
        {
            return;
        }
        m_isEnter = false;
        float sumAlpha = 0;
        // Reads every pixel on each release, so the cost grows with texture size.
        for (int i = 0; i < m_nowTex.width; i++)
        {
            for (int j = 0; j < m_nowTex.height; j++)
            {
                sumAlpha += m_nowTex.GetPixel(i, j).a;
            }
        }
        if (m_DrawType == DrawType.Draw)
        {
            // Example: with rate 0.75 and a source alpha total of 1000, Draw needs more than 750
            // and Eraser needs less than 250 left.
            if (sumAlpha / m_maxAlpha > m_CompleteRate)
            {
                GameDataManager.SaveOperationData(m_OperationName);
                m_Bag.UseItem(m_ItemDestroy);
                var m = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName);
                if (m != null)
                {
                    m.Invoke(MissionManager.Instance.m_MissionNow, null);
                }
                Complete();
            }
        }
        else
        {
            if (sumAlpha / m_maxAlpha < 1 - m_CompleteRate)
            {
                GameDataManager.SaveOperationData(m_OperationName);
                m_Bag.UseItem(m_ItemDestroy);
                var m = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName);
                if (m != null)
                {
                    m.Invoke(MissionManager.Instance.m_MissionNow, null);
                }
                Complete();
            }
        }
    }
    private void Complete()
    {
        m_Image.raycastTarget = false;
        enabled = false;
        if (m_DrawType == DrawType.Draw)
        {
            // Draw shows the whole source texture; Eraser hides the image entirely.
            m_Image.material.SetTexture("_RendTex", m_regionTex);
        }
        else
        {
            m_Image.enabled = false;
        }
    }
    public void InitTex()
    {
        m_radius = m_BrushScale / 2;
        m_halfRadius = m_radius / 2;
        m_sqrRadius = m_radius * m_radius;

        m_trans = transform as RectTransform;
        m_halfSizedelta = m_trans.sizeDelta / 2;
        m_canvas = UIRoot.Instance.m_Canvas;

        if (m_DrawShape == DrawShape.Circle)
        {
            m_DrawShapeMethod = DrawCircle;
        }
        else
        {
            m_DrawShapeMethod = DrawDiamond;
        }

        // The initial fill uses the opposite operation. Draw mode starts from a transparent copy,
        // so painting reveals the sprite; Eraser mode starts from a full copy that gets scratched
        // away.
        DrawTypeDelegate BackType;
        if (m_DrawType == DrawType.Draw)
        {
            m_DrawTypeMethod = Draw;
            BackType = Eraser;
        }
        else
        {
            m_DrawTypeMethod = Eraser;
            BackType = Draw;
        }
        m_Image = GetComponent<Image>();

        // The sprite's whole texture is used, and GetPixel requires it to be readable.
        m_regionTex = m_Image.sprite.texture;
        // Texture pixels per rect unit: a 512-pixel texture on a 256-unit rect gives 2.
        m_Ratio = new Vector2(m_regionTex.width / m_trans.sizeDelta.x, m_regionTex.height / m_trans.sizeDelta.y);
        m_nowTex = new Texture2D(m_regionTex.width, m_regionTex.height, TextureFormat.ARGB32, false);

        for (int x = 0; x < m_regionTex.width; x++)
        {
            for (int y = 0; y < m_regionTex.height; y++)
            {
                Color color = m_regionTex.GetPixel(x, y);
                m_maxAlpha += color.a;
                BackType(ref x, ref y, color);
            }
        }
        m_nowTex.Apply();
        m_Image.material.SetTexture("_RendTex", m_nowTex);
    }
    /// <summary>
    /// Stamps at the current point and at the midpoint from the previous one, to cover gaps on fast
    /// moves. It always uses the diamond stamp, whatever m_DrawShape is; moving from (0,0) to
    /// (40,0) stamps at 40 and 20.
    /// </summary>
    protected void Update()
    {
        if (m_isEnter)
        {
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_trans, Input.mousePosition, m_canvas.worldCamera, out m_endPos))
            {
                DrawDiamond(m_endPos);
                DrawDiamond((m_startPos + m_endPos) / 2);
            }
            m_startPos = m_endPos;
        }
    }
    private void DrawCircle(Vector2 position)
    {
        // Adding half the size shifts a centred local point to a bottom-left origin before
        // scaling; with a 256 rect and ratio 2, local 0 maps to pixel 256.
        int middleX = (int)((position.x + m_halfSizedelta.x) * m_Ratio.x);
        int middleY = (int)((position.y + m_halfSizedelta.y) * m_Ratio.y);
        int width = m_nowTex.width - 1;
        for (int x = -m_radius; x <= m_radius; x++)
        {
            int curX = middleX + x;
            // Columns are visited in rising order, so once one is past the edge the rest are too.
            // Column 0 and the last column are never changed.
            if (curX >= width)
            {
                break;
            }
            if (curX <= 0)
            {
                continue;
            }
            for (int y = -m_radius; y <= m_radius; y++)
            {
                // The strict test excludes the rim: with radius 40, a point exactly 40 away is
                // skipped.
                if (x * x + y * y >= m_sqrRadius)
                {
                    continue;
                }
                int curY = middleY + y;
                if (curY >= m_nowTex.height)
                {
                    break;
                }
                if (curY <= 0)
                {
                    continue;
                }
                m_DrawTypeMethod(ref curX, ref curY, m_regionTex.GetPixel(curX, curY));
            }
        }
        m_nowTex.Apply();
        m_Image.material.SetTexture("_RendTex", m_nowTex);
    }
    private void DrawDiamond(Vector2 position)
    {
        int middleX = (int)((position.x + m_halfSizedelta.x) * m_Ratio.x);
        int middleY = (int)((position.y + m_halfSizedelta.y) * m_Ratio.y);
        int width = m_nowTex.width - 1;
        // Covers the full square of side 2 times radius plus 1 around the centre, with no distance
        // test.
        for (int x = middleX - m_radius; x <= middleX + m_radius; x++)
        {
            for (int y = middleY - m_radius; y <= middleY + m_radius; y++)
            {
                if (x >= width || y >= m_nowTex.height)
                {
                    break;
                }
                if (x <= 0 || y <= 0)
                {
                    continue;
                }

                // x and y are the loop counters passed by ref; Draw and Eraser only read them.
                m_DrawTypeMethod(ref x, ref y, m_regionTex.GetPixel(x, y));
            }
        }
        m_nowTex.Apply();
        m_Image.material.SetTexture("_RendTex", m_nowTex);
    }
    private void Draw(ref int x, ref int y, Color color)
    {
        m_nowTex.SetPixel(x, y, color);
    }

    private void Eraser(ref int x, ref int y, Color color)
    {
        // Keeps the source colour but clears alpha, so the pixel turns transparent.
        color.a = 0;
        m_nowTex.SetPixel(x, y, color);
    }
    protected delegate void DrawShapeDelegate(Vector2 position);
    protected delegate void DrawTypeDelegate(ref int x, ref int y, Color color);
}
