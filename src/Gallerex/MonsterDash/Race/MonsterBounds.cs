/*
 * Static helpers that work out where effects attach on a monster and how large it is. GetObjectPos
 * adds offsets taken from a Bounds to a transform's local position. GetFbxObjectPos feeds it the
 * merged MeshRenderer bounds. GetSpineObjectPos prefers named Spine bones and falls back to the
 * renderer bounds. GetPlayerRadius reduces the skinned mesh bounds to one scaled extent.
 */
using System;
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    public class MonsterBounds
    {

        /// <summary>
        /// Anchor choice; FOOT adds no offset, so it is the transform's own position.
        /// </summary>
        public enum EffectPos
        {
            HEAD = 0,
            FOOT = 1,
            RIGHT_SIDE = 2,
            LEFT_SIDE = 3,
            CENTER = 4,
        }

        // モンスターの部分座標取得関数
        public static Vector3 GetFbxObjectPos(
            Monster mons, float addZ, EffectPos pos
            )
        {
            Transform playerTransform = mons.transform;
            // This reads renderers under mons.transform, while the Spine and radius paths use
            // mons.MonsterObject.
            Bounds bounds = GetMaxBounds(playerTransform.GetComponentsInChildren<MeshRenderer>());
            return GetObjectPos(bounds, playerTransform, addZ, pos);
        }

        /// <summary>
        /// Bone names looked up in the monster's Spine skeleton.
        /// </summary>
        private static readonly String SPINE_BONE_TOP = "base_pos_top";
        private static readonly String SPINE_BONE_RIGHT = "base_pos_right";
        private static readonly String SPINE_BONE_LEFT = "base_pos_left";
        private static readonly String SPINE_BONE_CENTER = "base_pos_center";

        public static Vector3 GetSpineObjectPos(
            Monster mons, float addZ, EffectPos pos
            )
        {
            Transform monsterTransform = mons.MonsterObject.transform;
            SkeletonAnimation skeleton = mons.MonsterObject.GetComponent<SkeletonAnimation>();
            if (skeleton != null)
            {
                Spine.Bone posBone = null;
                // FOOT has no case here, so posBone stays null and the bounds path is taken.
                switch (pos)
                {
                    case EffectPos.HEAD:
                        posBone = skeleton.Skeleton.FindBone(SPINE_BONE_TOP);
                        break;
                    case EffectPos.RIGHT_SIDE:
                        posBone = skeleton.Skeleton.FindBone(SPINE_BONE_RIGHT);
                        break;
                    case EffectPos.LEFT_SIDE:
                        posBone = skeleton.Skeleton.FindBone(SPINE_BONE_LEFT);
                        break;
                    case EffectPos.CENTER:
                        posBone = skeleton.Skeleton.FindBone(SPINE_BONE_CENTER);
                        break;
                }
                
                // Example: bone (1, 2), scale (0.5, 0.5), local position (3, 0, 0), addZ -1 gives
                // (3.5, 1, -1).
                if (posBone != null)
                {
                    Vector3 scale = mons.MonsterObject.transform.localScale;
                    return new Vector3(
                        monsterTransform.localPosition.x + posBone.X * scale.x,
                        monsterTransform.localPosition.y + posBone.Y * scale.y,
                        monsterTransform.localPosition.z + addZ
                        );
                }
            }
            {
                Bounds bounds = monsterTransform.renderer.bounds;
                return GetObjectPos(bounds, monsterTransform, addZ, pos);
            }
        }

        public static Vector3 GetObjectPos(
            Bounds bounds, Transform tf, float addZ, EffectPos pos
            )
        {
            float addX = 0.0f;
            float addY = 0.0f;

            // Only the size and extents are used, not bounds.center, so offsets are measured from
            // tf; e.g. size (2, 4) gives HEAD y +4 and RIGHT_SIDE (+1, +2).
            switch (pos)
            {
                case EffectPos.HEAD:
                    addY = bounds.size.y;
                    break;
                case EffectPos.FOOT:
                    break;
                case EffectPos.RIGHT_SIDE:
                    addX = bounds.extents.x;
                    addY = bounds.extents.y;
                    break;
                case EffectPos.LEFT_SIDE:
                    addX = -bounds.extents.x;
                    addY = bounds.extents.y;
                    break;
                case EffectPos.CENTER:
                    addY = bounds.extents.y;
                    break;
            }

            return new Vector3(
                tf.localPosition.x + addX,
                tf.localPosition.y + addY,
                tf.localPosition.z + addZ
                );
        }

        // モンスターの半径取得
        public static float GetPlayerRadius(Monster mons)
        {
            Transform playerTransform = mons.MonsterObject.transform;
            Bounds bounds = GetMaxBounds(playerTransform.GetComponentsInChildren<SkinnedMeshRenderer>());
            // モンスターの横幅を取得
            float max_renderer = (bounds.max.x > bounds.max.y) ? bounds.max.x * playerTransform.transform.localScale.x : bounds.max.y * playerTransform.transform.localScale.y;
            return max_renderer;
        }

        public static Bounds GetMaxBounds(SkinnedMeshRenderer[] root)
        {
            // Starting from a zero-size box at the origin means the result always contains the
            // origin; an empty array returns that box. localBounds are in each renderer's local
            // space.
            var b = new Bounds(Vector3.zero, Vector3.zero);
            foreach (var r in root)
            {
                b.Encapsulate(r.localBounds);
            }
            return b;
        }

        public static Bounds GetMaxBounds(MeshRenderer[] root)
        {
            // Seeding with the first renderer keeps the origin out; re-adding root[0] changes
            // nothing, and an empty array gives a zero box at the origin.
            var b = root.Length > 0 ? root[0].bounds : new Bounds(Vector3.zero, Vector3.zero);
            foreach (var r in root)
            {
                b.Encapsulate(r.bounds);
            }
            return b;
        }

    }
}
