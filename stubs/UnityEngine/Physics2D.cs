// Stand-in for UnityEngine.Physics2D: a plain 2D step with enter messages, Raycast and OverlapCircleAll.
using System;
using System.Collections.Generic;

namespace UnityEngine;

// A collider's shape in world space: a circle, or a box turned by angle (radians) about its centre.
internal struct Shape2D
{
    public bool circle;
    public Vector2 center;
    public float radius;
    public Vector2 half;
    public float angle;

    public static Shape2D Circle(Vector2 center, float radius) { return new Shape2D { circle = true, center = center, radius = radius }; }
    public static Shape2D Box(Vector2 center, Vector2 half, float angle) { return new Shape2D { center = center, half = half, angle = angle }; }
}

public static class Physics2D
{
    const float ContactMargin = 0.01f;
    /// <summary>
    /// Gravity is fixed at Unity's default of (0, -9.81) and, unlike Unity's Physics2D.gravity,
    /// cannot be changed.
    /// </summary>
    static readonly Vector2 gravity = new Vector2(0f, -9.81f);
    static HashSet<long> touching = new HashSet<long>();

    // The nearest collider along the ray; a ray that starts inside a collider hits it at distance 0.
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = -1)
    {
        Vector2 dir = direction.normalized;
        var best = new RaycastHit2D();
        float nearest = distance;
        foreach (Collider2D c in Engine.Enabled<Collider2D>(layerMask))
            if (RayHits(c.Shape(), origin, dir, out float t, out Vector2 normal) && t <= nearest)
            {
                nearest = t;
                // The hit holds only the collider and the normal; Unity's RaycastHit2D also
                // reports point, distance and fraction.
                best = new RaycastHit2D { collider = c, normal = normal };
            }
        return best;
    }

    public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
    {
        var found = new List<Collider2D>();
        Shape2D circle = Shape2D.Circle(point, radius);
        foreach (Collider2D c in Engine.Enabled<Collider2D>(layerMask))
            if (Overlap(circle, c.Shape(), 0f, out _, out float depth) && depth > 0f)
                found.Add(c);
        return found.ToArray();
    }

    // One fixed step: move the bodies, push solids apart, then send the enter messages of pairs that began to touch.
    internal static void Step(float dt)
    {
        List<Collider2D> colliders = Engine.Enabled<Collider2D>(-1);
        foreach (GameObject go in Engine.ActiveObjects())
            if (go.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                Integrate(body, dt);

        var bodies = new Rigidbody2D[colliders.Count];
        var shapes = new Shape2D[colliders.Count];
        for (int i = 0; i < colliders.Count; i++)
        {
            bodies[i] = colliders[i].attachedRigidbody;
            shapes[i] = colliders[i].Shape();
        }
        var now = new HashSet<long>();
        var began = new List<Action>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                Rigidbody2D ba = bodies[i], bb = bodies[j];
                if ((ba == null && bb == null) || ReferenceEquals(ba, bb))
                    continue;
                bool trigger = a.isTrigger || b.isTrigger;
                bool dynamicA = ba != null && !ba.isKinematic, dynamicB = bb != null && !bb.isKinematic;
                if (!trigger && !dynamicA && !dynamicB)
                    continue;
                long key = Engine.PairKey(a, b);
                bool was = touching.Contains(key);
                if (!Overlap(shapes[i], shapes[j], was ? ContactMargin : 0f, out Vector2 n, out float depth))
                    continue;
                now.Add(key);
                // Solid contacts here only push apart and cancel closing speed, with no friction
                // or rotation; in Unity the default 2D contact also applies friction and can turn
                // the bodies.
                if (!trigger && depth > 0f)
                    Separate(dynamicA ? ba : null, dynamicB ? bb : null, n, depth);
                if (was)
                    continue;
                if (trigger)
                    began.Add(() => { Deliver(a, ba, "OnTriggerEnter2D", b); Deliver(b, bb, "OnTriggerEnter2D", a); });
                else
                    began.Add(() => { Deliver(a, ba, "OnCollisionEnter2D", Hit(b, -n)); Deliver(b, bb, "OnCollisionEnter2D", Hit(a, n)); });
            }
        // Pairs that stop touching are dropped without a message; Unity also sends
        // OnTriggerExit2D, OnCollisionExit2D and the Stay messages, which this step does not.
        touching = now;
        foreach (Action send in began)
            send();
    }

    static void Integrate(Rigidbody2D body, float dt)
    {
        Vector2 force = body.force;
        body.force = Vector2.zero;
        // Kinematic bodies return here, so this step does not move them by their velocity; in
        // Unity a kinematic Rigidbody2D is still moved by its velocity and ignores only forces and
        // gravity.
        if (body.isKinematic)
            return;
        Vector2 v = body.velocity + (gravity * body.gravityScale + force / Math.Max(body.mass, 0.0001f)) * dt;
        v *= 1f / (1f + dt * body.drag);
        body.velocity = v;
        body.transform.position += (Vector3)(v * dt);
    }

    // Pushes the dynamic bodies out along n (from a to b) and takes away their speed into each other.
    static void Separate(Rigidbody2D a, Rigidbody2D b, Vector2 n, float depth)
    {
        if (a != null && b != null)
        {
            a.transform.position -= (Vector3)(n * depth / 2f);
            b.transform.position += (Vector3)(n * depth / 2f);
            float closing = Vector2.Dot(b.velocity - a.velocity, n);
            if (closing < 0f)
            {
                float ia = 1f / Math.Max(a.mass, 0.0001f), ib = 1f / Math.Max(b.mass, 0.0001f);
                float impulse = -closing / (ia + ib);
                a.velocity -= n * impulse * ia;
                b.velocity += n * impulse * ib;
            }
            return;
        }
        Rigidbody2D body = a ?? b;
        Vector2 away = a != null ? -n : n;
        body.transform.position += (Vector3)(away * depth);
        float into = Vector2.Dot(body.velocity, away);
        if (into < 0f)
            body.velocity -= away * into;
    }

    static Collision2D Hit(Collider2D other, Vector2 normal)
    {
        // Only the other collider and one contact normal are filled; Unity's Collision2D also
        // gives contact points, relative velocity and both bodies.
        return new Collision2D { collider = other, contacts = new[] { new ContactPoint2D { normal = normal } } };
    }

    // The message goes to the collider's object and, if elsewhere, to its body's object, while they are active.
    static void Deliver(Collider2D self, Rigidbody2D body, string message, object arg)
    {
        if (self.destroyed || !self.gameObject.activeInHierarchy)
            return;
        Messages.Send(self.gameObject, message, arg, SendMessageOptions.DontRequireReceiver, false);
        if (body != null && !ReferenceEquals(body.gameObject, self.gameObject))
            Messages.Send(body.gameObject, message, arg, SendMessageOptions.DontRequireReceiver, false);
    }

    internal static void Forget(Collider2D c) { Engine.ForgetPairs(touching, c); }

    internal static void Reset() { touching.Clear(); }

    static Vector2 Turn(Vector2 v, float angle)
    {
        float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
        return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
    }

    // Whether two shapes overlap (or come within margin); n points from a to b, depth is how far they overlap.
    static bool Overlap(Shape2D a, Shape2D b, float margin, out Vector2 n, out float depth)
    {
        if (a.circle && b.circle)
        {
            Vector2 d = b.center - a.center;
            float dist = d.magnitude;
            n = dist > 1e-6f ? d / dist : Vector2.up;
            depth = a.radius + b.radius - dist;
            return depth > -margin;
        }
        if (a.circle || b.circle)
        {
            Shape2D circle = a.circle ? a : b, box = a.circle ? b : a;
            bool hit = CircleBox(circle, box, margin, out Vector2 boxToCircle, out depth);
            n = a.circle ? -boxToCircle : boxToCircle;
            return hit;
        }
        n = Vector2.up;
        depth = float.MaxValue;
        Vector2 between = b.center - a.center;
        foreach (Vector2 axis in new[] { Turn(Vector2.right, a.angle), Turn(Vector2.up, a.angle), Turn(Vector2.right, b.angle), Turn(Vector2.up, b.angle) })
        {
            float dist = Vector2.Dot(between, axis);
            float overlap = Reach(a, axis) + Reach(b, axis) - Math.Abs(dist);
            if (overlap <= -margin)
                return false;
            if (overlap < depth)
            {
                depth = overlap;
                n = dist < 0f ? -axis : axis;
            }
        }
        return true;
    }

    static float Reach(Shape2D box, Vector2 axis)
    {
        return box.half.x * Math.Abs(Vector2.Dot(Turn(Vector2.right, box.angle), axis)) + box.half.y * Math.Abs(Vector2.Dot(Turn(Vector2.up, box.angle), axis));
    }

    static bool CircleBox(Shape2D circle, Shape2D box, float margin, out Vector2 n, out float depth)
    {
        Vector2 local = Turn(circle.center - box.center, -box.angle);
        var closest = new Vector2(Mathf.Clamp(local.x, -box.half.x, box.half.x), Mathf.Clamp(local.y, -box.half.y, box.half.y));
        Vector2 nLocal;
        if (closest == local)
        {
            float dx = box.half.x - Math.Abs(local.x), dy = box.half.y - Math.Abs(local.y);
            nLocal = dx < dy ? new Vector2(local.x < 0f ? -1f : 1f, 0f) : new Vector2(0f, local.y < 0f ? -1f : 1f);
            depth = circle.radius + Math.Min(dx, dy);
        }
        else
        {
            Vector2 d = local - closest;
            float dist = d.magnitude;
            nLocal = d / dist;
            depth = circle.radius - dist;
        }
        n = Turn(nLocal, box.angle);
        return depth > -margin;
    }

    // Distance t along the unit direction to the shape's surface, and the surface normal there.
    static bool RayHits(Shape2D s, Vector2 origin, Vector2 dir, out float t, out Vector2 normal)
    {
        t = 0f;
        normal = -dir;
        if (s.circle)
        {
            Vector2 m = origin - s.center;
            float b = Vector2.Dot(m, dir), c = Vector2.Dot(m, m) - s.radius * s.radius;
            if (c <= 0f)
                return true;
            float disc = b * b - c;
            if (b > 0f || disc < 0f)
                return false;
            t = -b - (float)Math.Sqrt(disc);
            normal = (origin + dir * t - s.center).normalized;
            return true;
        }
        Vector2 o = Turn(origin - s.center, -s.angle), d = Turn(dir, -s.angle);
        if (Math.Abs(o.x) <= s.half.x && Math.Abs(o.y) <= s.half.y)
            return true;
        float near = float.NegativeInfinity, far = float.PositiveInfinity;
        Vector2 nLocal = Vector2.zero;
        for (int axis = 0; axis < 2; axis++)
        {
            float oi = axis == 0 ? o.x : o.y, di = axis == 0 ? d.x : d.y, hi = axis == 0 ? s.half.x : s.half.y;
            if (Math.Abs(di) < 1e-9f)
            {
                if (Math.Abs(oi) > hi)
                    return false;
                continue;
            }
            float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
            if (Math.Min(t1, t2) > near)
            {
                near = Math.Min(t1, t2);
                nLocal = axis == 0 ? new Vector2(di > 0f ? -1f : 1f, 0f) : new Vector2(0f, di > 0f ? -1f : 1f);
            }
            far = Math.Min(far, Math.Max(t1, t2));
        }
        if (near > far || near < 0f)
            return false;
        t = near;
        normal = Turn(nLocal, s.angle);
        return true;
    }
}
