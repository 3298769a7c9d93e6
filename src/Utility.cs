/*
 * Static helpers that sort transform arrays in place by distance, item cost or name, rebind
 * clothing meshes to a skeleton, spawn copies and pick targets. Target picking runs in a chain:
 * GetNearestVisibleTargets filters candidates through IsVisible, which needs an ID component with
 * an eye on both transforms, and then GetNearestObject picks the closest survivor. Both the filter
 * and the nearest search skip objects tagged "D".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Utility
{
    /// <summary>
    /// Bubble sort, nearest first: each pass carries the farthest remaining element to the end. It
    /// only swaps on a strict greater-than, so equal distances keep their order.
    /// </summary>
    public static void BubbleSortClosestDist(Transform[] arr, Transform origin)
    {
        int unsorted = arr.Length;
        while (unsorted > 0)
        {
            for (int i = 0; i < unsorted - 1; i++)
            {
                if (Vector3.Distance(arr[i].position, origin.position) > Vector3.Distance(arr[i + 1].position, origin.position))
                {
                    Transform swap = arr[i];
                    arr[i] = arr[i + 1];
                    arr[i + 1] = swap;
                }
            }
            unsorted--;
        }
    }

    /// <summary>
    /// Same passes, but sorted by descending Item.cost. Every element needs an Item component, or
    /// reading cost throws.
    /// </summary>
    public static void BubbleSortHighestPrice(Transform[] arr)
    {
        int unsorted = arr.Length;
        while (unsorted > 0)
        {
            for (int i = 0; i < unsorted - 1; i++)
            {
                if (arr[i].GetComponent<Item>().cost < arr[i + 1].GetComponent<Item>().cost)
                {
                    Transform swap = arr[i];
                    arr[i] = arr[i + 1];
                    arr[i + 1] = swap;
                }
            }
            unsorted--;
        }
    }

    /// <summary>
    /// Ascending cost; for example, costs 5, 2, 9 become 2, 5, 9.
    /// </summary>
    public static void BubbleSortLowestPrice(Transform[] arr)
    {
        int unsorted = arr.Length;
        while (unsorted > 0)
        {
            for (int i = 0; i < unsorted - 1; i++)
            {
                if (arr[i].GetComponent<Item>().cost > arr[i + 1].GetComponent<Item>().cost)
                {
                    Transform swap = arr[i];
                    arr[i] = arr[i + 1];
                    arr[i + 1] = swap;
                }
            }
            unsorted--;
        }
    }

    /// <summary>
    /// Exchange sort using culture-sensitive string.Compare, so position i ends up holding the
    /// smallest remaining name. Equal names can change order, e.g. b1, b2, a becomes a, b2, b1.
    /// </summary>
    public static void SortArray(Transform[] goArray)
    {
        Transform swap;
        for (int i = 0; i < goArray.Length; i++)
        {
            for (int j = i + 1; j < goArray.Length; j++)
            {
                if (string.Compare(goArray[i].name, goArray[j].name) > 0)
                {
                    swap = goArray[i];
                    goArray[i] = goArray[j];
                    goArray[j] = swap;
                }
            }
        }
    }

    /// <summary>
    /// Points every SkinnedMeshRenderer under original at the bones of target that have the same
    /// name, so the clothing deforms with target's skeleton. The first name match in hierarchy
    /// order wins, and a null or unmatched bone leaves its slot null.
    /// </summary>
    public static void MountClothing(Transform original, Transform target)
    {
        Transform[] targetBones = target.GetComponentsInChildren<Transform>();
        SkinnedMeshRenderer[] renderers = original.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer skinnedMeshRenderer in renderers)
        {
            Transform[] newBones = new Transform[skinnedMeshRenderer.bones.Length];
            for (int j = 0; j < skinnedMeshRenderer.bones.Length; j++)
            {
                foreach (Transform bone in targetBones)
                {
                    if (skinnedMeshRenderer.bones[j] && skinnedMeshRenderer.bones[j].name == bone.name)
                    {
                        newBones[j] = bone;
                        if (bone.name == skinnedMeshRenderer.rootBone.name)
                        {
                            skinnedMeshRenderer.rootBone = bone;
                            break;
                        }
                        break;
                    }
                }
            }
            // The remapped array is assigned whole, only after every slot has been filled.
            skinnedMeshRenderer.bones = newBones;
        }
        // Once the renderers use target's bones, destroys original's direct child named "root";
        // Destroy takes effect at the end of the frame.
        original.SetParent(target);
        if (original.Find("root"))
        {
            UnityEngine.Object.Destroy(original.Find("root").gameObject);
        }
    }

    /// <summary>
    /// Clones at the world origin, then restores the name so the "(Clone)" suffix Unity adds is
    /// dropped. Returns null for a null or destroyed obj.
    /// </summary>
    public static Transform Instantiate(Transform obj)
    {
        if (obj)
        {
            string name = obj.name;
            obj = UnityEngine.Object.Instantiate(obj, Vector3.zero, Quaternion.identity);
            obj.name = name;
            obj.tag = "Insta";
            return obj;
        }
        return null;
    }

    /// <summary>
    /// The comparison is strict, so a distance exactly equal to range returns false.
    /// </summary>
    public static bool IsInRange(Vector3 from, Vector3 to, float range)
    {
        if (Vector3.Distance(from, to) < range)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Vector3.Angle returns 0 to 180 degrees, so _angle 90 accepts only targets strictly in front
    /// of origin.
    /// </summary>
    public static bool IsLookingAtTarget(Transform origin, Transform target, float _angle)
    {
        if (!target)
        {
            return false;
        }
        Vector3 direction = (target.position - origin.position).normalized;
        Vector3 forward = origin.forward;
        float angle = Vector3.Angle(direction, forward);
        if (angle < _angle)
        {
            return true;
        }
        return false;
    }

    public static Transform GetNearestVisibleTargets(Transform[] objects, Transform origin, int maxAngle)
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform candidate in objects)
        {
            if (candidate && candidate.tag != "D" && IsVisible(origin, candidate, maxAngle))
            {
                list.Add(candidate);
            }
        }
        if (list.Count > 0)
        {
            return GetNearestObject(list, origin);
        }
        return null;
    }

    public static bool IsVisible(Transform origin, Transform target, int maxAngle)
    {
        int layerMask = 512;
        int layer11 = 2048;
        int layer2 = 4;
        int layer16 = 65536;
        int layer17 = 131072;
        int layer20 = 1048576;
        // Each value is a single bit; OR-ing and inverting them gives a mask under which the
        // linecast hits every layer except those six.
        layerMask = ~(layerMask | layer11 | layer2 | layer16 | layer17 | layer20);
        ID targetId = target.GetComponent<ID>();
        Vector3 targetEye = targetId.eye.position;
        Vector3 originEye = origin.GetComponent<ID>().eye.position;
        float distance = Vector3.Distance(targetEye, originEye);
        if (distance < 500f)
        {
            // Linecast returns true on any hit, so this branch runs only when the line between the
            // two eyes is clear.
            if (!Physics.Linecast(originEye, targetEye, out var hitInfo, layerMask))
            {
                // Off-axis penalty taken from body positions, not eye positions: 90 degrees off
                // the eye's forward adds 18.
                float anglePenalty = Vector3.Angle(origin.GetComponent<ID>().eye.forward, target.position - origin.position) * 0.2f;
                int bonus = 0;
                if (origin.GetComponent<ID>())
                {
                    bonus = origin.GetComponent<ID>().girl.awarenessGrade;
                }
                bonus += Scene.code.sightBonus;
                // Lower is easier to see; the score must come in under 60 plus awarenessGrade plus
                // sightBonus. Example: distance 40, angle 30 (penalty 6) and camouflage 10 give
                // 56, so the target is seen with no bonus. At distance 8 the score is halved:
                // (8+6+10)*0.5 = 12.
                float score = distance + anglePenalty + targetId.camouflage;
                if (distance < 10f)
                {
                    score *= 0.5f;
                }
                if ((double)score < 60.0 + (double)bonus)
                {
                    // Scene-view debug lines last one second: blue means seen, yellow means clear
                    // but scored too high, red means blocked at the hit point.
                    Debug.DrawLine(originEye, targetEye, Color.blue, 1f);
                    return true;
                }
                Debug.DrawLine(originEye, targetEye, Color.yellow, 1f);
                return false;
            }
            Debug.DrawLine(originEye, hitInfo.point, Color.red, 1f);
            return false;
        }
        return false;
    }

    /// <summary>
    /// Linear scan that skips null entries, "D"-tagged entries and origin itself. On a tie the
    /// earlier item is kept, and null is returned when nothing qualifies.
    /// </summary>
    public static Transform GetNearestObject(List<Transform> _object, Transform origin)
    {
        float nearestDistance = float.PositiveInfinity;
        Transform result = null;
        foreach (Transform item in _object)
        {
            if (item && item.tag != "D")
            {
                float distance = Vector3.Distance(item.position, origin.position);
                if (distance < nearestDistance && item != origin)
                {
                    result = item;
                    nearestDistance = distance;
                }
            }
        }
        if (result != null)
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Starts at 0, so an item sitting exactly on origin is never picked. Every entry must be
    /// non-null, because each one's position is read.
    /// </summary>
    public static Transform GetFarestObject(List<Transform> _object, Transform origin)
    {
        float farthestDistance = 0f;
        Transform result = null;
        foreach (Transform item in _object)
        {
            float distance = Vector3.Distance(item.position, origin.position);
            if (distance > farthestDistance && item != origin)
            {
                result = item;
                farthestDistance = distance;
            }
        }
        if (result != null)
        {
            return result;
        }
        return null;
    }
}
