/*
 * Drives parking for a vehicle. Each frame it casts a short ray downward, and while that ray hits
 * a "Parking" collider a slider falls from 100 by 5 per frame. At zero, Park freezes the
 * rigidbody, hides the driving UI and advances the spot counter i. ObjectiveOK then restores
 * control, shows parkings[i] and destroys the used spot. Once i equals parkings.Length,
 * LevelComplete is invoked two seconds later. Touching a "Bonus" trigger adds score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ParkingScript: MonoBehaviour
{
	public RaycastHit hit;
	public GameObject parkslider;
	public GameObject carcanvas;
	public Animator anim;
	private GameObject parking;
	public GameObject[] parkings;
	private GameObject parkingarea;
	private int i;
	private float dot;
	public AudioSource aud;
	public AudioClip clp;
	public AudioClip diamond;
	private bool chk;
	public float rayoffset;
	private bool parked;
	private bool completeInvoked;

	public bool complete;

	public Text objectivetext;

	public GameObject Chicken;

	void Start ()
	{
		completeInvoked = false;
		parkslider.GetComponent<Slider>().value =100;
		complete = false;
		
	}

	void Update ()
	{
		// i reaching parkings.Length means every spot was used; completeInvoked makes the
		// two-second completion call happen once.
		if(i == parkings.Length && !completeInvoked)
		{
			complete = true;
			Invoke("LevelComplete",2);
			completeInvoked=true;
		}
		if (GameObject.FindGameObjectWithTag("Parking") != null)
		{
			parkingarea = GameObject.FindGameObjectWithTag("Parking");
			dot = Vector3.Dot(transform.forward, parkingarea.transform.forward);
		}

		Vector3 up = transform.TransformDirection(Vector3.up);
		Debug.DrawRay(new Vector3 (transform.position.x,transform.position.y-rayoffset,transform.position.z), -up * 2 , Color.green);

		// The ray starts rayoffset below the pivot and reaches 2 units along the vehicle's own
		// down direction, so a tilted vehicle probes at an angle.
		if(Physics.Raycast(new Vector3 (transform.position.x,transform.position.y-rayoffset,transform.position.z), -up  , out hit, 2))
		{

			if (hit.collider.tag == "Parking") {
				parking = hit.collider.gameObject;
			
					if(parkslider.GetComponent<Slider>().value>0)
						{
							parkslider.SetActive(true);
						}
					// From 100, twenty consecutive hits bring the value to exactly 0, which the
					// equality test below depends on.
					parkslider.GetComponent<Slider>().value-=5;

				// parked keeps Park from running again until ObjectiveOK clears it.
				if (parkslider.GetComponent<Slider>().value==0 && !parked)
						{
							Park();
							parked = true;
						}

				
			}
		else{
					// Hitting any other collider resets the countdown, but when the ray hits
					// nothing the slider keeps its value.
					parkslider.SetActive(false);
					parkslider.GetComponent<Slider>().value =100;
				}
		}					
	}
	public void Park()
	{
		GetComponent<Rigidbody>().isKinematic = true;
		Chicken.SetActive(true);
		// Exit is set only if more spots remain after this one: with 3 spots, an i of 0 or 1 sets
		// it and an i of 2 does not.
		if(i<parkings.Length-1)
		{
			

			anim.SetBool("NoExit",false);
			anim.SetBool("Exit",true);


		}
		objectivetext.text = "Good job now take the truck to the chicken shop ";


		parkslider.SetActive(false);
		carcanvas.GetComponent<Canvas>().enabled = false;
		GameObject.FindGameObjectWithTag("GameUI").GetComponent<InGameUI>().DeActiveAll(false);
		// Raycasts ignore a disabled collider, so this spot can't start the countdown again.
		parking.GetComponent<BoxCollider>().enabled = false;
		if(i<parkings.Length)
		{
			i+=1;
			
		}
		
		
		
	}
	/// <summary>
	/// Same steps as Park, without the Chicken and animator changes and with different objective
	/// text.
	/// </summary>
	public void Park2()
	{
		GetComponent<Rigidbody>().isKinematic = true;
		objectivetext.text = "Good job now pick up the passenger from another spot";


		parkslider.SetActive(false);
		carcanvas.GetComponent<Canvas>().enabled = false;
		GameObject.FindGameObjectWithTag("GameUI").GetComponent<InGameUI>().DeActiveAll(false);
		parking.GetComponent<BoxCollider>().enabled = false;
		if(i<parkings.Length)
		{
			i+=1;
		}


	}


	public void ObjectiveOK()
	{
		carcanvas.GetComponent<Canvas>().enabled = true;
		GameObject.FindGameObjectWithTag("GameUI").GetComponent<InGameUI>().DeActiveAll(true);


	
		aud.PlayOneShot(clp);
		if(i < parkings.Length && parkings[i] != null)
		{
			parkings[i].SetActive(true);
		}

		anim.SetBool("Exit",false);
		anim.SetBool("NoExit",true);
		GetComponent<Rigidbody>().isKinematic = false;
		Destroy(parking);
		parked = false;
	}



	public void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Bonus")
		{
			aud.PlayOneShot(diamond);
			Destroy(other.gameObject);
			GameObject.FindGameObjectWithTag("GameUI").GetComponent<InGameUI>().ScorePlus();
		}
	}

	public void LevelComplete()
	{
		GameObject.FindGameObjectWithTag("GameUI").GetComponent<InGameUI>().DiaLogSuccess();
	}

}
