/*
 * Steers the object around a looping list of waypoints by turning toward the current one and
 * driving along its own facing. Each frame, Update picks the behaviour from the distance to that
 * point. The started and stoped methods set the speeds Update uses, and stoped sets both to zero,
 * which freezes the object.
 */
using UnityEngine;

public class AnimControler : MonoBehaviour{
    public float moveSpeed = 3f;         
    public float rotationSpeed = 0.3f;    
    public float range = 100f;           
    public float range2 = 100f;          
	
	float next;
    Transform targetobj;									
	public float stop;
	public Transform myTransform;            
	public GameObject[] Points;
	public GameObject currentPoint;
	int index;
    void Start(){          
		index = 0;																
		// Points needs at least one entry, or this indexing fails.
		currentPoint = Points[index];			
		targetobj = currentPoint.transform;			
		myTransform = gameObject.transform;     
	}
			
	public void started(){	
		moveSpeed=2.5f;
		rotationSpeed=0.1f;
	}
	
	public void stoped(){	
		moveSpeed=0;
		rotationSpeed=0;		
	}

    void Update(){
		float distance = Vector3.Distance(myTransform.position, targetobj.position);                       
        // Between range and range2 the object only turns toward the target; beyond range2 it
        // neither turns nor moves.
        if (distance <= range2 && distance >= range){
            
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
        }
        
        else if (distance <= range && distance > stop){
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
            myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
        }
		
		// Within stop the target switches to the next point, wrapping from the last back to the
		// first; with three points, index 2 becomes 0.
		if(distance <= stop){
				index++;
				if(index > Points.Length - 1){
					index = 0;
				}
				currentPoint = Points[index];
				targetobj = currentPoint.transform;
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
		}
		
    }
}
