/*
 * Spell settings shared by the spell components: damage, cooldown, range, DOT and stun data, the
 * caster hu and the current target. Hit deals damage times damageScale to the victim, credited to
 * hu. When stanTime is above zero, it adds or reuses a Spel_stan on the victim, configures it and
 * restarts the stun.
 */
using UnityEngine;

public class Spel_stat : MonoBehaviour {

	public float damage;
	public float coolDown;
	public float range;

	public float level;

	[System.Serializable]
	public class DOT{
		public float DotDamage;
		public float DotTime;
		public GameObject DotFx;
	}
	public DOT dot;

	public GameObject hu;

	[System.Serializable]
	public class Stun{
		public float stanTime;
		public GameObject stunFxPartical;
	}
	public Stun stun;

	public GameObject target;



	public void Hit(GameObject victim, float damageScale ){

		Hitter.Hit (victim, hu, damage*damageScale);

		// The stun is applied only for a positive stanTime, after the damage.
		if (stun.stanTime > 0) {
			if (!victim.GetComponent<Spel_stan>()) {
				victim.AddComponent<Spel_stan>();
			}
			victim.GetComponent<Spel_stan>().stunFx = stun.stunFxPartical;
			victim.GetComponent<Spel_stan>().coolDown = stun.stanTime;
			victim.GetComponent<Spel_stan>().enabled = true;
			// Use stops any running stun on the victim, so a repeated hit restarts the stun with
			// the new duration.
			victim.GetComponent<Spel_stan>().Use();
		}
	}
}
