using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Places the initial players and bots on RespawnPoint-tagged objects and picks respawn points
/// later.
/// </summary>
public class ObjectSpawner : MonoBehaviour
{
	public int botCount = 1;
	public BotController bot;
	public BotController machinegunBot;
	public BotController shotgunBot;
	public BotController railgunBot;
	public int shotgunBotCount;
	public int railgunBotCount;
	public int repeaterBotCount;
	public int playerCount = 1;
	public PlayerController player;
	private List<int> chosenNumbers;
	public GameObject[] spawnPoints;

	void Start()
	{
		// used for randomnly choosing initial spawn points for bots/players
		chosenNumbers = new List<int>();
		// spawn points are dictated in world view, these are main spawn points apart from turret deaths
		spawnPoints = GameObject.FindGameObjectsWithTag("RespawnPoint");

		// spawn the initial bots + players
		spawnInitialPlayers(playerCount);
		// Players are placed before bots, so they get first pick of the unused points.
		spawnInitialBots(botCount);
	}


	public void spawnInitialPlayers(int numberOfPlayers)
	{
		for (int i = 0; i < numberOfPlayers; i++)
		{
			Instantiate(player, getInitialSpawnPointPosition(spawnPoints), player.transform.rotation);
		}
	}

	public void spawnInitialBots(int numberOfBots)
	{
		for (int i = 0; i < numberOfBots; i++)
		{
			Instantiate(bot, getInitialSpawnPointPosition(spawnPoints), bot.transform.rotation);
		}
		// the split up repeater/shotguns is leftover from testing, this was useful for determining which weapons generated the most kills
		for (int i = 0; i < repeaterBotCount; i++)
		{
			Instantiate(machinegunBot, getInitialSpawnPointPosition(spawnPoints), machinegunBot.transform.rotation);
		}
		for (int i = 0; i < shotgunBotCount; i++)
		{
			Instantiate(shotgunBot, getInitialSpawnPointPosition(spawnPoints), shotgunBot.transform.rotation);
		}
		for (int i = 0; i < railgunBotCount; i++)
		{
			Instantiate(railgunBot, getInitialSpawnPointPosition(spawnPoints), railgunBot.transform.rotation);
		}
	}

	// used for initial spawn only, ensures that each player will start in a different location while there are enough
	private Vector3 getInitialSpawnPointPosition(GameObject[] spawnPoints)
	{
		// Retries until it finds an unused index. Once every point has been used, repeats are
		// accepted instead of recursing forever. Needs at least one spawn point.
		int chosenNumber = Random.Range(0, spawnPoints.Length);

		if (!chosenNumbers.Contains(chosenNumber))
		{
			chosenNumbers.Add(chosenNumber);
		}
		else if (chosenNumbers.Count < spawnPoints.Length)
		{
			// bug fix for players being initialized with the same RespawnPoints
			return getInitialSpawnPointPosition(spawnPoints);
		}

		return spawnPoints[chosenNumber].transform.position;
	}

	// used for all spawn calls after initial spawn, ensures no one will spawn directly on top of a player/bot while a point is free
	public Vector3 getRespawnPointPosition(GameObject[] spawns)
	{
		// Retries while the chosen point is occupied and some other point is free. If every point
		// is occupied, the occupied choice is returned.
		int chosenNumber = Random.Range(0, spawns.Length);

		if(!isRespawnPointFree(spawns[chosenNumber]) && System.Array.Exists(spawns, isRespawnPointFree))
		{
			// bug fix for spawning a bot/player on a spawn location that is still active (ie someone is or has been near it recently)
			return getRespawnPointPosition(spawns);
		}

		return spawns[chosenNumber].transform.position;
	}

	// no bot or player is near the point
	private bool isRespawnPointFree(GameObject spawn)
	{
		// Each spawn point must carry a RespawnContainer whose respawnCheck is assigned.
		TurretBoundaryController respawnCheck = spawn.GetComponent<RespawnContainer>().respawnCheck;
		return !respawnCheck.getTargetedBot() && !respawnCheck.getTargetedPlayer();
	}
}
