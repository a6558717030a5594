/*
 * Drives the player each frame. It moves the rigidbody along X toward a point picked by holding
 * the on-screen left or right arrow, chooses walk or idle animation, and keeps X between -10 and
 * 10. Clicks on the aim, shield and cannon buttons become shots and placed objects. Collisions
 * feed back into Update through shared fields: a bullet hit starts MenosVida, and an item box sets
 * itemObtido, which Update turns into a charge. Atirar arms ArmaReload, which Update counts down
 * to exactly 0 before the next shot is allowed, and vida at or below 0 calls Morte.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerMovimentacao : MonoBehaviour
{
	public GameObject ArmaTarget;
	public GameObject ArmaTarget1;
	/// <summary>
	/// Seconds left before the next shot. Atirar sets it to ArmaCooldown, and Update counts it down
	/// and pins it at 0, because firing requires it to equal 0 exactly.
	/// </summary>
	public float ArmaReload = 0;
	public float ArmaCooldown;
	public GameObject tirofogoefeito;
	public GameObject tiro;
	public GameObject tirocapsula;
	public float tirovelocidade;
	public float tirovelocidade1;
	public bool atiraranim;
	public Transform player;
	public float direction;
	public Vector3 vel;
	public float speed;
	public GUITexture Left;
	public GUITexture Right;
	public GUITexture Aim;
	public Transform myTransform;
	public float destinationDistance;
	public Vector3 destinationPosition;
	public float moveSpeed;
	public bool tomarTiro;
	public bool morte;
	/// <summary>
	/// Lives left. Awake copies it to the VIDA and QuantidadeDeVIDA prefs, and MenosVida lowers it
	/// once per bullet hit.
	/// </summary>
	public int vida;
	public int itemQuant;
	/// <summary>
	/// Pending pickup set by OnCollisionEnter: 1 adds a shield charge and 2 a cannon charge. Update
	/// resets it to 0 once applied.
	/// </summary>
	public int itemObtido;
	public int EscudoQuant;
	public int CanhaoQuant;
	public GUITexture Escudo;
	public GameObject EscudoObj;
	public GUITexture Canhao;
	public GameObject CanhaoObj;
	public GUIText EscudoNumeroQuant;
	public GUIText CanhaoNumeroQuant;
	public GameObject Target;
	public GameObject GameOverobj;
	public GameObject vidaobj;
	public AudioSource TiroSound;


	public virtual void  Awake ()
	{
		vidaobj = GameObject.Find("Vida");

		PlayerPrefs.SetInt("VIDA", vida);
		PlayerPrefs.SetInt("QuantidadeDeVIDA", vida);
		
		CanhaoNumeroQuant = GameObject.Find("QuantidadesDeCanhoes").guiText;
		EscudoNumeroQuant = GameObject.Find("QuantidadesDeEscudos").guiText;

		GameOverobj= GameObject.Find("MenuGameOver");
		
		
		// IgnoreLayerCollision acts on the whole physics world, so layers 8 and 9 stop touching
		// for every object, not just this one.
		Physics.IgnoreLayerCollision(8, 9);
		// In the legacy Animation system higher layers take weight first, so the hit clips on
		// layers 4 and 5 override shooting, and shooting overrides walking and idle.
		animation ["parado"].layer = 1;
		animation ["andarcomarma_Left"].layer = 2;
		animation ["andarcomarma_Right"].layer = 2;
		animation ["Tiro"].layer = 3;
		animation ["tomartiro_001"].layer = 4;
		animation ["tomartiro"].layer = 5;
	}

	public virtual void  Start ()
	{
	}

	public virtual void  Update ()
	{

		EscudoNumeroQuant.text = EscudoQuant.ToString ();
		CanhaoNumeroQuant.text = CanhaoQuant.ToString ();
	
		Physics.IgnoreLayerCollision(9, 13, true);

		if (atiraranim)
			animation.CrossFade ("Tiro");
		
		if (ArmaReload > 0)
			ArmaReload -= Time.deltaTime;
		
		// The countdown overshoots, so it is snapped to 0; the fire check compares with 0 exactly.
		// Example: 0.02 left minus a 0.033 frame gives -0.013, stored as 0.
		if (ArmaReload < 0)
			ArmaReload = 0;
		
		// Captured before this frame changes the velocity, so the walk animation below follows the
		// last physics step.
		vel = rigidbody.velocity;


		// Zero horizontal speed counts as standing still: leftover Y or Z motion is cleared and
		// idle plays.
		if (rigidbody.velocity.x == 0) {
			rigidbody.velocity = Vector3.zero;
			animation.CrossFade ("parado");

		}



		//SETAS DO MOVIMENTO		


		Plane playerPlane = new Plane (Vector3.up, myTransform.position);

		float hitdist = 0.0f;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);


		// Velocity points from the player to the destination at moveSpeed units a second, and Y
		// and Z are zeroed so the player only slides on X.
		if (destinationDistance > 0.5f) {
			rigidbody.velocity = (destinationPosition - myTransform.position).normalized * moveSpeed;
			rigidbody.velocity = new Vector3 (rigidbody.velocity.x, 0, rigidbody.velocity.z);
			rigidbody.velocity = new Vector3 (rigidbody.velocity.x, rigidbody.velocity.y, 0);
		}
		// Measured after the velocity is set, so the 0.5 check above uses the previous frame's
		// distance.
		destinationDistance = Vector3.Distance (destinationPosition, myTransform.position);
		
		// Either arrow button sets a destination; releasing it stops the player at once.
		if (Input.GetMouseButton (0) && (Left.HitTest (Input.mousePosition) || Right.HitTest (Input.mousePosition))) {
			// The ray through the touch point meets a horizontal plane at the player's height,
			// giving the new destination on that plane.
			if (playerPlane.Raycast (ray, out hitdist)) {
				destinationPosition = ray.GetPoint (hitdist);
			}
		} else {
			rigidbody.velocity = Vector3.zero;
		}

		
		// Moving toward positive X plays andarcomarma_Left and toward negative X plays
		// andarcomarma_Right, both at double speed. Speeds within 0.1 of zero leave the current
		// clip playing.
		if (vel.x > 0.1f) {
			animation ["andarcomarma_Left"].speed = 2;
			animation.CrossFade ("andarcomarma_Left");

		} 
		
		if (vel.x < -0.1f) {
			animation ["andarcomarma_Right"].speed = 2;
			animation.CrossFade ("andarcomarma_Right");

		} 
		
		// Position is clamped by writing the transform directly, bypassing the rigidbody.
		if (transform.position.x > 10)
			transform.position = new Vector3 (10, transform.position.y, transform.position.z);
		
		if (transform.position.x < -10)
			transform.position = new Vector3 (-10, transform.position.y, transform.position.z);
		
		
		//FIM DAS SETAS  




		if (Input.GetMouseButtonDown (0) && Aim.HitTest (Input.mousePosition) && ArmaReload == 0)
			StartCoroutine (Atirar ());

		// tomarTiro and morte are set by MenosVida and Morte; here they only select the hit and
		// death clips.
		if (tomarTiro)
			animation.CrossFade ("tomartiro_001");

		if (morte)
			animation.Play ("tomartiro");

		// Pickups are added before clamping, so a pickup made with 3 charges held is lost: 3 + 1 =
		// 4 is cut back to 3.
		if (itemObtido == 1) {
			EscudoQuant++;
			itemObtido = 0;
		}
		
		if (itemObtido == 2) {
			CanhaoQuant++;
			itemObtido = 0;
		}
		
		if (EscudoQuant > 3)
			EscudoQuant = 3;
		
		if (CanhaoQuant > 3)
			CanhaoQuant = 3;
		
		if (EscudoQuant < 0)
			EscudoQuant = 0;
		
		if (CanhaoQuant < 0)
			CanhaoQuant = 0;

		
		// Each press spends one charge, and the count check keeps EscudoIns and CanhaoIns from
		// running at 0.
		if (Input.GetMouseButtonDown (0) && Escudo.HitTest (Input.mousePosition) && EscudoQuant > 0)
			EscudoIns ();
		
		if (Input.GetMouseButtonDown (0) && Canhao.HitTest (Input.mousePosition) && CanhaoQuant > 0)
			CanhaoIns ();

		// No lives left, even below 0 after hits in one frame, triggers death, and it runs again
		// every frame until the object is destroyed.
		if (vida <= 0) 
		Morte();
	}
	

	public virtual void  OnCollisionEnter (Collision collision)
	{
	
		if (collision.gameObject.tag == "Bala")
			StartCoroutine (MenosVida ());

				if (collision.gameObject.tag == "CaixaDeItem") {
						Destroy (collision.gameObject);
						itemQuant ++;
						// Integer Random.Range excludes its upper bound, so this yields only 1 or
						// 2, shield or cannon with even odds.
						itemObtido = Random.Range (1, 3);
				}

	}
	
	/// <summary>
	/// Lowers lives both here and on the Vida component, then saves the new count to both prefs. It
	/// holds tomarTiro true for one second so Update plays the hit clip. Each bullet starts its own
	/// coroutine, so when hits overlap, the first to finish clears the flag.
	/// </summary>
	public virtual IEnumerator  MenosVida ()
	{
		vida--;
		
		Vida display = (Vida)vidaobj.GetComponent (typeof(Vida));
		display.vida = display.vida - 1;

		PlayerPrefs.SetInt("VIDA", vida);
		PlayerPrefs.SetInt("QuantidadeDeVIDA", vida);
		


		//DANO STATUS
		tomarTiro = true;
		yield	return new WaitForSeconds(1);
		tomarTiro = false;
		
		
	}
	
	/// <summary>
	/// Flags death for the animation and sets show on the GameOver component of MenuGameOver. It
	/// also schedules this object's destruction one second later.
	/// </summary>
	public virtual void  Morte ()
	{
		//DANO STATUS
		morte = true;
		
		GameOver menu = (GameOver)GameOverobj.GetComponent (typeof(GameOver));
		menu.show = true;
		
		Destroy (this.gameObject, 1);
		
		
		
	}
	
	/// <summary>
	/// ArmaReload is armed before the first wait, so clicks during the 0.35 s wind-up are refused.
	/// After the wait, the muzzle effect and bullet appear at ArmaTarget and the casing at
	/// ArmaTarget1, each pushed along its own forward axis. The shooting clip stops 0.85 s after
	/// the click.
	/// </summary>
	public virtual IEnumerator  Atirar ()
	{
		//ARMA STATUS
		
		ArmaReload = ArmaCooldown;		
		
		//ATIRAR
		
		atiraranim = true;
		
		yield return new WaitForSeconds(0.35f);
		Instantiate (tirofogoefeito, ArmaTarget.transform.position, transform.rotation);

		GameObject clone = (GameObject)Instantiate (tiro, ArmaTarget.transform.position, transform.rotation);
		Debug.Log ("A bala foi Instanciada");
		clone.rigidbody.AddForce (clone.transform.forward * tirovelocidade);
		TiroSound.Play();


		GameObject clonecapsula = (GameObject)Instantiate(tirocapsula, ArmaTarget1.transform.position, transform.rotation);
		Debug.Log ("A capsula foi Instanciada");
		// The casing is tipped -120 degrees about X, with whole-degree Y and Z turns from 0 to
		// 359, so its push direction changes every shot.
		clonecapsula.transform.Rotate(-120f, Random.Range(0,360), Random.Range (0,360));
		clonecapsula.rigidbody.AddForce (clonecapsula.transform.forward * tirovelocidade1);

		//ARMA STATUS
		
		yield return new WaitForSeconds(0.5f);
		atiraranim = false;


	}
	
	public virtual void  EscudoIns ()
	{
		EscudoQuant--;

		// The shield appears one unit toward -Z from Target, while CanhaoIns places the cannon two
		// units toward +Z.
		Instantiate(EscudoObj, new Vector3(Target.transform.position.x, Target.transform.position.y, Target.transform.position.z -1), transform.rotation);

	}
	
	public virtual void  CanhaoIns ()
	{
		CanhaoQuant--;
		
		Instantiate(CanhaoObj, new Vector3(Target.transform.position.x, Target.transform.position.y, Target.transform.position.z +2), transform.rotation);
		
		
	}


	public virtual void Main ()
	{
	}
}
