using UnityEngine;

/// <summary>
/// The two wing tanks, in kg. Each wing's engines burn from their own tank (Consume), the cockpit
/// can move fuel from one tank to the other (FuelMove, with the pump sound fuelMoveAudio) and dump
/// it through the two DefuelEffect trails (Defuel), and a damaged tank slowly leaks. An empty tank
/// stops the engines it feeds. extraMass (passengers and cargo) is carried by the aircraft's
/// Rigidbody on top of the mass it has without it.
/// </summary>
public class FuelManager : MonoBehaviour
{
	public enum TankPosition
	{
		Left,
		Right
	}

	/// <summary>
	/// Capacity of each tank, kg.
	/// </summary>
	public float tankCapacity = 10000f;
	/// <summary>
	/// Fuel burnt from a tank per second by its wing's engines at full thrust, kg.
	/// </summary>
	public float burnRate = 1f;
	/// <summary>
	/// Fuel moved per second with the transfer control at full, kg.
	/// </summary>
	public float moveRate = 20f;
	/// <summary>
	/// Fuel dumped per second from a tank once its trail has fully faded in, kg.
	/// </summary>
	public float defuelRate = 50f;
	/// <summary>
	/// Fuel lost per second by a damaged tank, kg.
	/// </summary>
	public float leakRate = 5f;

	public AudioSource fuelMoveAudio;
	public DefuelEffect leftDefuel;
	public DefuelEffect rightDefuel;

	[HideInInspector]
	public float leftQuantity;
	[HideInInspector]
	public float rightQuantity;
	[HideInInspector]
	public float extraMass;

	private AircraftBase aircraft;
	private float massWithoutExtra;

	void Awake()
	{
		aircraft = GetComponentInParent<AircraftBase>();
		massWithoutExtra = aircraft.GetComponent<Rigidbody>().mass;
	}

	/// <summary>
	/// Fills the tanks to the given fractions of their capacity (1 = full).
	/// </summary>
	public void SetInitialQuantity(float left, float right)
	{
		leftQuantity = left * tankCapacity;
		rightQuantity = right * tankCapacity;
	}

	/// <summary>
	/// Filled fraction of one tank.
	/// </summary>
	public float getTankRatio(TankPosition position)
	{
		if (position == TankPosition.Left)
		{
			return leftQuantity / tankCapacity;
		}
		return rightQuantity / tankCapacity;
	}

	/// <summary>
	/// Filled fraction of both tanks together.
	/// </summary>
	public float getTankRatio()
	{
		return (leftQuantity + rightQuantity) / (2f * tankCapacity);
	}

	/// <summary>
	/// One physics step of burning and leaking. Quantities stop at exactly 0.
	/// </summary>
	public void Consume(EnginesManager.EnginePowerResult power)
	{
		leftQuantity = Mathf.Max(0f, leftQuantity - power.powerLeft * burnRate * Time.deltaTime);
		rightQuantity = Mathf.Max(0f, rightQuantity - power.powerRight * burnRate * Time.deltaTime);

		if (aircraft.damageManager.leftTank.isCurrentyDamaged)
		{
			leftQuantity = Mathf.Max(0f, leftQuantity - leakRate * Time.deltaTime);
		}
		if (aircraft.damageManager.rightTank.isCurrentyDamaged)
		{
			rightQuantity = Mathf.Max(0f, rightQuantity - leakRate * Time.deltaTime);
		}

		// An engine runs while one of the tanks it draws from has fuel; a starved engine stops and
		// has to be started again once fuel is back.
		EnginesManager engines = aircraft.goEngineManager;
		for (int i = 0; i < engines.engines.Length; i++)
		{
			bool fed = (engines.isOnSide(i, TankPosition.Left) && leftQuantity > 0f) ||
			           (engines.isOnSide(i, TankPosition.Right) && rightQuantity > 0f);
			if (!fed)
			{
				engines[i].state = Engine.EngineState.Off;
			}
		}

		aircraft.RigidBody.mass = massWithoutExtra + extraMass;
	}

	/// <summary>
	/// Moves fuel between the tanks for one physics step: a positive value moves it from the left
	/// tank to the right one, a negative value the other way, at moveRate times the value. The pump
	/// is heard while fuel is moving.
	/// </summary>
	public void FuelMove(float value)
	{
		float amount = moveRate * Mathf.Abs(value) * Time.deltaTime;
		if (value > 0f)
		{
			amount = Mathf.Min(amount, Mathf.Min(leftQuantity, tankCapacity - rightQuantity));
			leftQuantity -= amount;
			rightQuantity += amount;
		}
		else
		{
			amount = Mathf.Min(amount, Mathf.Min(rightQuantity, tankCapacity - leftQuantity));
			rightQuantity -= amount;
			leftQuantity += amount;
		}

		bool moving = amount > 0f;
		if (moving && !fuelMoveAudio.isPlaying)
		{
			fuelMoveAudio.Play();
		}
		if (!moving && fuelMoveAudio.isPlaying)
		{
			fuelMoveAudio.Stop();
		}
	}

	/// <summary>
	/// Dumps fuel from the chosen tanks for one physics step. Each call keeps that side's trail
	/// going; the rate follows how far the trail has faded in, so dumping starts gently. An empty
	/// tank dumps nothing and its trail fades out.
	/// </summary>
	public void Defuel(bool left, bool right)
	{
		if (left && leftQuantity > 0f)
		{
			leftQuantity = Mathf.Max(0f, leftQuantity - defuelRate * leftDefuel.Defuel() * Time.deltaTime);
		}
		if (right && rightQuantity > 0f)
		{
			rightQuantity = Mathf.Max(0f, rightQuantity - defuelRate * rightDefuel.Defuel() * Time.deltaTime);
		}
	}
}
