/*
 * Keeps an enemy car's health, starting at 100, and copies it to the Enemy_Health slider every
 * frame. A collision with the player car sets underDamage. The next Update then subtracts three
 * times the player car's current speed and turns on damage smoke once health is below 0.
 */
using UnityEngine;

public class Enemy_Car_Health_System : MonoBehaviour {
	public bool underDamage;
	private float current_Health;
	public  float took_damage_value;
	private float damage_Value;
	private GameObject police_car;
	private GameObject health_slider;
	private bool once;
	public GameObject damage_smoke;
	
	
	// Use this for initialization
	void Awake () {
		set_health(100);
		health_slider = GameObject.Find("Enemy_Health").gameObject;
		health_slider.GetComponent<UnityEngine.UI.Slider>().value = get_health();
		police_car = GameObject.Find("Police Car").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		
		health_slider.GetComponent<UnityEngine.UI.Slider>().value = get_health();
		if(underDamage)
		{
			underDamage = false;
			// Damage uses the car's speed at the Update after the hit; for example, 10 units/s
			// gives 30 damage.
			took_damage_value = calculate_damage_value();
			take_Damage(took_damage_value);
			
			
			// Health of exactly 0 does not trigger the smoke. Every hit that leaves health below 0
			// activates it again.
			if(get_health()<0)
			{
				once = true;
			}
		}
		
		if(once)
		{
			once = false;
			damage_smoke.SetActive(true);
		}
	}
	
	void OnCollisionEnter(Collision col)
	{
		if(col.transform.root.tag == "Police_Car" )
		{
			underDamage = true;
			GameObject.Find("car_collision").GetComponent<AudioSource>().Play();
		}
		
	}
	
	
	public float calculate_damage_value()
	{
		return police_car.rigidbody.velocity.magnitude*3;
	}
	
	
	
	public void set_health(float health)
	{
		current_Health = health;
	}
	
	public float get_health()
	{
		return current_Health;
	}
	
	public void take_Damage( float damage)
	{
		set_health(get_health()-damage);
	}
}
