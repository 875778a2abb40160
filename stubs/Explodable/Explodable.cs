// Small working replacement for the Explodable / ExplosionForce sprite-explosion asset (not served by a
// registry): fragment objects are made under the sprite, hidden until explode() shows them in its place;
// doExplosion pushes them away from a point.
using System.Collections.Generic;
using UnityEngine;

public class Explodable : MonoBehaviour
{
    public List<GameObject> fragments = new List<GameObject>();
    public int extraPoints = 3;

    public void fragmentInEditor()
    {
        for (var i = 0; i < extraPoints + 1; i++)
        {
            var fragment = new GameObject(name + " fragment " + i, typeof(SpriteRenderer), typeof(Rigidbody2D));
            fragment.transform.SetParent(transform, false);
            fragment.GetComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>()?.sprite;
            fragments.Add(fragment);
        }
        ResetPositions();
    }

    public void ResetPositions()
    {
        foreach (var fragment in fragments)
        {
            fragment.transform.localPosition = Vector3.zero;
            fragment.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            fragment.SetActive(false);
        }
        var spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer != null) spriteRenderer.enabled = true;
    }

    public void explode()
    {
        var spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer != null) spriteRenderer.enabled = false;
        foreach (var fragment in fragments) fragment.SetActive(true);
    }
}

public class ExplosionForce : MonoBehaviour
{
    public float force = 3f;

    public void doExplosion(Vector3 position)
    {
        foreach (var fragment in GetComponent<Explodable>().fragments)
        {
            var direction = ((Vector2) (fragment.transform.position - position)).normalized;
            if (direction == Vector2.zero) direction = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
            fragment.GetComponent<Rigidbody2D>().velocity = direction * force;
        }
    }
}
