using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shortcuts for localised texts and for showing and hiding images.
/// </summary>
public static class Extension
{
    const float FadeTime = 0.5f;

    /// <summary>
    /// Sets the text of that id in the current language.
    /// </summary>
    public static void SetText(this Text text, TextID id)
    {
        text.text = LanguageManager.Instance.GetText(((int)id).ToString());
    }

    /// <summary>
    /// Fades the image out (at once without tween) and switches its object off.
    /// </summary>
    public static void Hide(this Image image, bool tween = true)
    {
        GameObject tGo = image.gameObject;
        image.DOKill();
        if (tween)
        {
            image.DOFade(0, FadeTime).OnComplete(() =>
            {
                tGo.SetActive(false);
            });
        }
        else
        {
            SetAlpha(image, 0);
            tGo.SetActive(false);
        }
    }

    /// <summary>
    /// Switches the image's object on and fades it in (at once without tween).
    /// </summary>
    public static void Show(this Image image, bool tween = true)
    {
        image.DOKill();
        image.gameObject.SetActive(true);
        if (tween)
        {
            SetAlpha(image, 0);
            image.DOFade(1, FadeTime);
        }
        else
        {
            SetAlpha(image, 1);
        }
    }

    /// <summary>
    /// Makes the image seen at once.
    /// </summary>
    public static void Visiable(this Image image)
    {
        image.DOKill();
        image.gameObject.SetActive(true);
        SetAlpha(image, 1);
    }

    /// <summary>
    /// Makes the image unseen at once; its object stays on.
    /// </summary>
    public static void InVisiable(this Image image)
    {
        image.DOKill();
        SetAlpha(image, 0);
    }

    static void SetAlpha(Image image, float alpha)
    {
        Color tColor = image.color;
        tColor.a = alpha;
        image.color = tColor;
    }
}
