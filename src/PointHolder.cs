/*
 * Serializable grouping of point sprites, line-point sprites and their displaying Image.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class PointHolder
{
    public Sprite[] pointImage;
    public Image image;
    public Sprite[] linePoint;

}
