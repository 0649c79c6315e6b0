using UnityEngine;

/// <summary>
/// Chases the target each frame and faces it by flipping the sprite.
/// </summary>
public class MoveAndFlipTowardsTarget : MonoBehaviour
{
    public Transform target;       // La cible vers laquelle l'objet doit se déplacer
    public float moveSpeed = 5f;   // Vitesse de déplacement

    private SpriteRenderer spriteRenderer;

    void Start()
    {
        // Trouve le SpriteRenderer de l'objet actuel
        spriteRenderer = GetComponent<SpriteRenderer>();

        if (target == null)
        {
            Debug.LogError("La cible n'est pas assignée !");
        }
    }

    void Update()
    {
        // With no target, the object stays idle after the error logged in Start.
        if (target != null)
        {
            MoveTowardsTarget();
            FlipTowardsTarget();
        }
    }

    void MoveTowardsTarget()
    {
        // Déplace l'objet vers la cible
        Vector3 direction = (target.position - transform.position).normalized;
        // Normalizing makes speed independent of distance; at zero distance the direction is zero
        // and the object stops.
        transform.position += direction * moveSpeed * Time.deltaTime;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Any collision at all destroys this object, whatever the other object is.
        Destroy(gameObject);
    }

    void FlipTowardsTarget()
    {
        // Regarde si la cible est à gauche ou à droite de l'objet et flip le SpriteRenderer
        if (target.position.x < transform.position.x)
        {
            // Assumes the sprite faces right by default.
            spriteRenderer.flipX = true; // Inverse l'affichage
        }
        else
        {
            spriteRenderer.flipX = false; // Affichage normal
        }
    }
}
