using UnityEngine;

public class ExplodeScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void playParticle(ParticleSystem particle){
        ParticleSystem entity = Instantiate(particle, transform.position, Quaternion.identity);
        // Destroyed after the system's duration; particles still alive past that vanish with it.
        Destroy(entity.gameObject, entity.duration);
    }
}
