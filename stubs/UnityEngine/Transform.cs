// Stand-in for UnityEngine.Transform: local position, rotation and scale under a parent; world values follow the parent.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Transform parentTf;
    internal List<Transform> children = new List<Transform>();

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    public Vector3 lossyScale { get { return parentTf == null ? localScale : Vector3.Scale(parentTf.lossyScale, localScale); } }

    public Vector3 position
    {
        get { return parentTf == null ? localPosition : parentTf.TransformPoint(localPosition); }
        set { localPosition = parentTf == null ? value : parentTf.InverseTransformPoint(value); }
    }

    public Quaternion rotation
    {
        get { return parentTf == null ? localRotation : parentTf.rotation * localRotation; }
        set { localRotation = parentTf == null ? value : Quaternion.Inverse(parentTf.rotation) * value; }
    }

    public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

    public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
    public Vector3 right { get { return rotation * Vector3.right; } }

    public Transform parent { get { return parentTf; } set { SetParent(value, true); } }

    public Transform GetChild(int index) { return children[index]; }

    public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

    public Vector3 InverseTransformPoint(Vector3 point)
    {
        return Divide(Quaternion.Inverse(rotation) * (point - position), lossyScale);
    }

    // Per component, with 0 where the scale is 0.
    static Vector3 Divide(Vector3 v, Vector3 s)
    {
        return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
    }

    // Moves along the transform's own axes.
    public void Translate(Vector3 translation) { position += rotation * translation; }

    // Turns about the transform's own axes by Euler angles in degrees.
    public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
    public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

    public void SetParent(Transform parent) { SetParent(parent, true); }

    // With worldPositionStays the world position, rotation and scale are kept; otherwise the local ones are.
    // The object joins its new parent's scene (or prefab) and is woken if this makes it active.
    public void SetParent(Transform parent, bool worldPositionStays)
    {
        if (ReferenceEquals(parent, parentTf))
            return;
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        Vector3 worldScale = lossyScale;
        bool was = Engine.IsLive(go) && go.activeInHierarchy;
        if (parentTf != null)
            parentTf.children.Remove(this);
        parentTf = parent;
        if (parent != null)
        {
            parent.children.Add(this);
            Engine.MoveToScene(go, parent.go.sceneData);
        }
        if (worldPositionStays)
        {
            position = worldPosition;
            rotation = worldRotation;
            localScale = parent == null ? worldScale : Divide(worldScale, parent.lossyScale);
        }
        Engine.ActiveChanged(go, was);
    }

    // Takes the place of another transform of the same object (AddComponent<RectTransform>).
    internal void TakeOver(Transform old)
    {
        localPosition = old.localPosition;
        localRotation = old.localRotation;
        localScale = old.localScale;
        parentTf = old.parentTf;
        if (parentTf != null)
            parentTf.children[parentTf.children.IndexOf(old)] = this;
        children = old.children;
        foreach (Transform child in children)
            child.parentTf = this;
    }
}
