using UnityEngine;

/// <summary>
/// The aircraft's engines: the Engine components below this object, in order from the left wing
/// tip to the right (engine 1 is the leftmost, as in the cockpit). Each physics step the aircraft
/// asks getPowerFactor for what they give together.
/// </summary>
public class EnginesManager : MonoBehaviour
{
	/// <summary>
	/// What the engines give together. Thrust figures run from 0 to 1: powerFactor over all engines,
	/// powerLeft and powerRight over the engines of each wing (a middle engine counts on both), and
	/// powerBalance = powerLeft - powerRight. numberOfEngineWord counts the engines working (started
	/// and not broken). noiseData is the sound of them all: the loudest engine's volume, and pitch
	/// and pan weighted by each engine's volume.
	/// </summary>
	public struct EnginePowerResult
	{
		public float powerFactor;
		public float powerLeft;
		public float powerRight;
		public float powerBalance;
		public int numberOfEngineWord;
		public Engine.EngineNoiseData noiseData;
	}

	[HideInInspector]
	public Engine[] engines;
	private float replayPower;

	void Awake()
	{
		engines = GetComponentsInChildren<Engine>();
	}

	public Engine this[int index]
	{
		get { return engines[index]; }
	}

	/// <summary>
	/// Whether engine index sits on the given wing, and so draws from that wing's tank. With an odd
	/// number of engines the middle one is on both.
	/// </summary>
	public bool isOnSide(int index, FuelManager.TankPosition side)
	{
		float middle = (engines.Length - 1) / 2f;
		if (side == FuelManager.TankPosition.Left)
		{
			return index <= middle;
		}
		return index >= middle;
	}

	public EnginePowerResult getPowerFactor()
	{
		EnginePowerResult result = new EnginePowerResult();
		int leftCount = 0;
		int rightCount = 0;
		float volumeSum = 0f;
		float panSum = 0f;
		float pitchSum = 0f;

		for (int i = 0; i < engines.Length; i++)
		{
			Engine engine = engines[i];
			float thrust = engine.Thrust;
			result.powerFactor += thrust;
			if (isOnSide(i, FuelManager.TankPosition.Left))
			{
				result.powerLeft += thrust;
				leftCount++;
			}
			if (isOnSide(i, FuelManager.TankPosition.Right))
			{
				result.powerRight += thrust;
				rightCount++;
			}
			if (engine.CurrentEngineState == Engine.EngineState.Started && engine.Efficency > 0f)
			{
				result.numberOfEngineWord++;
			}

			float volume = engine.Spool;
			result.noiseData.volume = Mathf.Max(result.noiseData.volume, volume);
			volumeSum += volume;
			panSum += volume * enginePan(i);
			pitchSum += volume * engine.Spool;
		}

		result.powerFactor /= engines.Length;
		result.powerLeft /= leftCount;
		result.powerRight /= rightCount;
		result.powerBalance = result.powerLeft - result.powerRight;
		if (volumeSum > 0f)
		{
			result.noiseData.pan = panSum / volumeSum;
			result.noiseData.pitch = pitchSum / volumeSum;
		}
		return result;
	}

	/// <summary>
	/// The replay records only the power the engines gave (ObjectFrameAircraft.Potenza); this sets
	/// it for getReplayNoiseData.
	/// </summary>
	public void setAveragePowerRequested(float power)
	{
		replayPower = power;
	}

	/// <summary>
	/// Engine sound in a replay, from the recorded power: the spool that gives it, centred. At zero
	/// power the replay is silent.
	/// </summary>
	public Engine.EngineNoiseData getReplayNoiseData()
	{
		Engine.EngineNoiseData noise = new Engine.EngineNoiseData();
		if (replayPower > 0f)
		{
			float idle = engines[0].idleSpool;
			noise.volume = noise.pitch = idle + (1f - idle) * Mathf.Clamp01(replayPower);
		}
		return noise;
	}

	private float enginePan(int index)
	{
		if (engines.Length == 1)
		{
			return 0f;
		}
		return -1f + 2f * index / (engines.Length - 1);
	}
}
