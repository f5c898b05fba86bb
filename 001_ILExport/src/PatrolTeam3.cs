/*
 * Spawns cavalry and rocket-cannon units that run along spline paths in random waves. DelayPatrol
 * waits a random interval, then picks one of four spawn patterns. Each spawned unit removes and
 * destroys itself through OnComplete when its path ends, and that call runs DelayPatrol again.
 * _coroutine and _patrolMemberList together keep a new wave from being scheduled while one is
 * pending or still moving.
 */
using System.Collections.Generic;
using UnityEngine;

public class PatrolTeam3 : MonoBehaviour
{
    [SerializeField, Header("Prefab模板-哥萨克骑兵")]
    protected SoldierAnimation _cossackCavalryTemplate;
    [SerializeField, Header("Prefab模板-康立夫火箭炮")]
    protected SoldierAnimation _cunliffeCannonTemplate;

    [SerializeField, Header("最小间隔（秒）")]
    protected float _minInterval = 5f;
    [SerializeField, Header("最大间隔（秒）")]
    protected float _maxInterval = 25f;

    [SerializeField, Header("路径1")]
    protected SWS.PathManager _path1;
    [SerializeField, Header("路径2")]
    protected SWS.PathManager _path2;
    [SerializeField, Header("路径3")]
    protected SWS.PathManager _path3;

    /// <summary>
    /// Holds the pending delay or the running spawn sequence; each pattern overwrites it and clears
    /// it in its completion callback.
    /// </summary>
    protected Coroutine _coroutine;
    /// <summary>
    /// Units still on a path; DelayPatrol does nothing until this is empty.
    /// </summary>
    protected List<SoldierAnimation> _patrolMemberList = new List<SoldierAnimation>();

    protected void Start()
    {
        DelayPatrol();
    }

    protected void DelayPatrol()
    {
        // On first activation both OnEnable and Start call this, and the _coroutine check stops
        // the second call from scheduling again; inactive objects are skipped because coroutines
        // can't start on them.
        if (_coroutine != null || _patrolMemberList.Count > 0 || !gameObject.activeInHierarchy)
        {
            return;
        }

        _coroutine = this.Repeat(Random.Range(_minInterval, _maxInterval), 1, (i) =>
        {
            // Integer Random.Range excludes the upper bound, so r is 1 to 4 and each pattern has
            // an equal chance.
            int r = Random.Range(1, 5);
            if (r == 1)
            {
                Patrol1();
            }
            else if (r == 2)
            {
                Patrol2();
            }
            else if (r == 3)
            {
                Patrol3();
            }
            else
            {
                Patrol4();
            }
        });
    }

    protected void Patrol1()
    {
        _coroutine = this.Repeat(0.75f, Random.Range(1, 4), (i) =>
        {
            CreateCossackCavalry(_path2);
        },
        () =>
        {
            _coroutine = null;
        });
    }

    protected void Patrol2()
    {
        _coroutine = this.Repeat(0.75f, Random.Range(1, 4), (i) =>
        {
            // Each unit picks path 1, 2 or 3 on its own.
            int r = Random.Range(1, 4);
            if (r == 1)
            {
                CreateCossackCavalry(_path1);
            }
            else if (r == 2)
            {
                CreateCossackCavalry(_path2);
            }
            else
            {
                CreateCossackCavalry(_path3);
            }
        },
        () =>
        {
            _coroutine = null;
        });

    }

    protected void Patrol3()
    {
        _coroutine = this.Repeat(0.75f, 3, (i) =>
        {
            // Indices 0 and 1 use path 2, and index 2 spawns two units on paths 1 and 3, so this
            // pattern makes four units.
            if (i == 0)
            {
                CreateCossackCavalry(_path2);
            }
            else if (i == 2)
            {
                CreateCossackCavalry(_path1);
                CreateCossackCavalry(_path3);
            }
            else
            {
                CreateCossackCavalry(_path2);
            }
        },
        () =>
        {
            _coroutine = null;
        });
    }

    protected void Patrol4()
    {
        // Cannons use a longer 3.75 second interval for one to three spawns.
        _coroutine = this.Repeat(3.75f, Random.Range(1, 4), (i) =>
        {
            CreateCunliffeCannon(_path2);
        },
        () =>
        {
            _coroutine = null;
        });
    }

    protected void CreateCossackCavalry(SWS.PathManager path)
    {
        SoldierAnimation member = Instantiate(_cossackCavalryTemplate, transform, false);
        member.transform.position = path.GetWaypoint(0).position;
        member.SplineMove.SetPath(path);
        // The completion hook is attached before moving starts, so the unit's end is caught by
        // OnComplete.
        member.SplineMove.OnComplete += OnComplete;
        member.SplineMove.StartMove();
        _patrolMemberList.Add(member);
    }

    protected void CreateCunliffeCannon(SWS.PathManager path)
    {
        SoldierAnimation member = Instantiate(_cunliffeCannonTemplate, transform, false);
        member.transform.position = path.GetWaypoint(0).position;
        member.SplineMove.SetPath(path);
        member.SplineMove.OnComplete += OnComplete;
        member.SplineMove.StartMove();
        _patrolMemberList.Add(member);
    }

    protected void OnComplete(SWS.SplineMove move)
    {
        _patrolMemberList.Remove(move.GetComponent<SoldierAnimation>());
        if (gameObject.activeInHierarchy)
        {
            // While active, destruction goes through Repeat with zero delay and the object passed
            // as state; an inactive object can't run a coroutine, so it is destroyed at once
            // instead.
            this.Repeat(0, 1, (i, o) =>
            {
                Destroy(o);
            }, move.gameObject);
        }
        else
        {
            Destroy(move.gameObject);
        }
        DelayPatrol();
    }

    protected void OnDisable()
    {
        // Units already moving keep their list entries, so after re-enabling the next wave still
        // waits for them to finish.
        if (_coroutine != null)
        {
            StopCoroutine(_coroutine);
            _coroutine = null;
        }
    }

    protected void OnEnable()
    {
        DelayPatrol();
    }
}
