using UnityEngine;

/// <summary>
/// Grows the bubble while Space is held and shrinks it otherwise, keeping the collider radius in
/// step with the scale.
/// </summary>
public class BubbleSpace : MonoBehaviour
{
    public float growSpeed = 2f;   // Vitesse d'augmentation de la taille
    public float shrinkSpeed = 2f; // Vitesse de diminution de la taille
    public float maxScale = 3f;    // Taille maximale du cercle
    public float minScale = 0.5f;  // Taille minimale du cercle

    private CircleCollider2D circleCollider; // Collider2D pour détecter les collisions
    private Transform circleTransform;       // Pour modifier la taille du cercle

    void Start()
    {
        // Récupère le CircleCollider2D et Transform de l'objet
        circleCollider = GetComponent<CircleCollider2D>();
        circleTransform = transform;

        if (circleCollider == null)
        {
            Debug.LogError("Ce GameObject nécessite un CircleCollider2D !");
        }
    }

    void Update()
    {
        // Vérifie si la touche "Espace" est pressée
        if (Input.GetKey(KeyCode.Space))
        {
            // Only x is read; SetScale keeps x and y equal. Example: 2.9 + 2 * 0.1 = 3.1 is
            // clamped to 3.
            float newScale = Mathf.Min(circleTransform.localScale.x + growSpeed * Time.deltaTime, maxScale);
            SetScale(newScale);
        }
        else
        {
            // Clamped below at minScale, so with no input the bubble settles at 0.5, never zero.
            float newScale = Mathf.Max(circleTransform.localScale.x - shrinkSpeed * Time.deltaTime, minScale);
            SetScale(newScale);
        }
    }

    void SetScale(float scale)
    {
        // Modifie la taille du Transform
        circleTransform.localScale = new Vector3(scale, scale, 1);

        // Modifie le rayon du collider pour correspondre à la taille visuelle
        if (circleCollider != null)
        {
            // Assumes a collider radius of 0.5 at scale 1; if the sprite's base size differs, the
            // hit area will not match the visuals.
            circleCollider.radius = scale / 2; // Rayon = moitié de la taille visuelle
        }
    }
}
