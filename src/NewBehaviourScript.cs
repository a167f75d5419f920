using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    public float movementSpeed;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKey(KeyCode.W) == true)
        {
            transform.position += transform.forward * movementSpeed;
        }
        if (Input.GetKey(KeyCode.S) == true)
        {
            transform.position -= transform.forward * movementSpeed;
        }



    }

}
