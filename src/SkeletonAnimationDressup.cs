/*
 * Puts a texture on a Spine slot by wrapping it in a region attachment named after the texture and
 * making that attachment the slot's current one.
 */
using Spine;
using UnityEngine;

/// <summary>
/// Spine 换装：把一张贴图作为区域附件放到骨骼的插槽上
/// </summary>
public class SkeletonAnimationDressup
{
    public static void CreateRegionAttachmentByTexture(Slot slot, Texture2D texture)
    {
        RegionAttachment attachment = new RegionAttachment(texture.name);
        attachment.RendererObject = texture;
        slot.Attachment = attachment;
    }
}
