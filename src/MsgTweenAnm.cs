/*
 * Plays a rise-and-return effect on a notice Text using a DOTween sequence. The text starts
 * transparent, climbs 300 units over 1 s with the given ease while fading in over 0.2 s, and
 * pauses 0.05 s. It then drops back to its starting y over 1.5 s while fading out during the first
 * 0.25 s.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class MsgTweenAnm : MonoBehaviour
{
    //添加在公告栏上的文字动效
    public void TextMove(Text text,Ease tempEase)
    {
        RectTransform rectTransform = text.rectTransform;
        Color textColor = text.color;
        text.color = new Color(textColor.r, textColor.g, textColor.b, 0f);

        Sequence sequenceMove = DOTween.Sequence();
        Vector2 oriAnoredPosition = rectTransform.anchoredPosition;
        sequenceMove.Append(rectTransform.DOAnchorPosY(oriAnoredPosition.y + 300.0f, 1.0f).SetEase(tempEase));
        // Join runs alongside the preceding Append, so the fade starts together with the movement.
        sequenceMove.Join(text.DOColor(new Color(textColor.r, textColor.g, textColor.b, 1f), 0.2f));
        sequenceMove.AppendInterval(0.05f);
        // The return targets the anchored y captured when the call began.
        sequenceMove.Append(rectTransform.DOAnchorPosY(oriAnoredPosition.y, 1.5f));
        sequenceMove.Join(text.DOColor(new Color(textColor.r, textColor.g, textColor.b, 0f), 0.25f));
    }

}
