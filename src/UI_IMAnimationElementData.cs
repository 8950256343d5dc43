/*
 * Holds one AnimationConfigData reference in a public field.
 */
using UnityEngine;

public class UI_IMAnimationElementData
{
    public AnimationConfigData CurActData;

    public UI_IMAnimationElementData(AnimationConfigData actData)
    {
        this.CurActData = actData;
    }
}
