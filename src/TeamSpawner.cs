/*
 * Spawns two AI teams of three fighters each, and on every physics step points one fighter per
 * team at the nearest living fighter of the other team. Start must run first, because FixedUpdate
 * reads the teams array that Start builds. The current array holds, for each team, the index of
 * the fighter whose target is refreshed next. It cycles round-robin, so with three fighters each
 * one is retargeted every third step.
 */
using UnityEngine;

/// <summary>
/// Plain data holder for a team, and its players array is filled by TeamSpawner.LoadPlayers.
/// </summary>
public class Team
{
    public string teamName = "NAMELESS";
    public int teamId;
    public Vector3 startPoint;
    public Character[] players;

    public Team(int id, string t)
    {
        teamName = t;
        teamId = id;
    }
}

public class TeamSpawner : MonoBehaviour
{
    public GameObject player, ai;
    Team[] teams;
    /// <summary>
    /// Per-team round-robin cursor into players, starting at 0.
    /// </summary>
    int[] current;

    public Material matA, matB;

    // Start is called before the first frame update
    void Start()
    {
        teams = new Team[2];
        current = new int[2];

        //Team 1
        teams[0] = new Team(0, "Blues");
        teams[0].startPoint = new Vector3(5, 0, 0);
        LoadPlayers(teams[0], 3, matA);

        //Team2
        teams[1] = new Team(1, "Reds");
        teams[1].startPoint = new Vector3(5, 0, 10);
        LoadPlayers(teams[1], 3, matB);
    }

    void LoadPlayers(Team team, int n, Material mat)
    {
        team.players = new Character[n];
        for (int i = 0; i < team.players.Length; i++)
        {
            // Fighters are placed in a row 3 units apart along x from the start point, so the
            // Blues stand at x = 5, 8 and 11.
            team.players[i] = Instantiate(ai, team.startPoint + Vector3.right * i * 3, Quaternion.identity).GetComponent<Character>();
            team.players[i].gameObject.GetComponent<CharacterCustomise>().Customise(mat);
        }
    }

    void FixedUpdate()
    {
        for (int i = 0; i < teams.Length; i++)
        {
            //find shortest for team on this update
            for (int j = 0; j < teams.Length; j++)
            {
                if(j != i)
                {
                    //find the closest player of team j;
                    Vector3 dist;
                    // The starting magnitude is about 1732 (1000 times the square root of 3), so a
                    // living fighter farther away than that is never picked.
                    Vector3 small = new Vector3(1000, 1000, 1000);
                    int closest = -1;
                    for (int k = 0; k < teams[j].players.Length; k++) //player for each team
                    {
                        // Dead fighters are skipped; if none of team j lives, closest stays -1 and the
                        // target is cleared.
                        if(teams[j].players[k].health > 0)
                        {
                            dist = teams[j].players[k].transform.position - teams[i].players[current[i]].transform.position;
                            if(dist.magnitude < small.magnitude)
                            {
                                small = dist;
                                closest = k;
                            }
                        }
                        
                    }
                    if (closest >= 0)
                    {
                        teams[i].players[current[i]].gameObject.GetComponent<AIBrain>().target = teams[j].players[closest];
                    }
                    else
                    {
                        teams[i].players[current[i]].gameObject.GetComponent<AIBrain>().target = null;
                    }
                }
            }


            // Advance the cursor and wrap it, so with three fighters the indices run 0, 1, 2, 0.
            current[i]++;
            if (current[i] >= teams[i].players.Length)
            {
                current[i] = 0;
            }
        }
    }
}
