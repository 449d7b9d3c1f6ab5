/*
 * Tracks the holes blasted into the planet and ends the level when a hole reaches the centre.
 * RegisterExplode pays the planet's cash gain for each explosion, then either adds a new hole or
 * merges it with nearby small holes. CreateHole spawns the object and measures its distance from
 * the world origin, which may mark the worm as dying or call PlanetDestroy. PlanetDestroy sets
 * IsLevelEnd and starts EndLevel, which plays the explosion and then either hands over to a popup
 * or loads the next level. m_Holes is the logical list and m_HolesInstantiate holds the spawned
 * objects; removals keep the two in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HoleManager : BaseController {
    /// <summary>
    /// Bookkeeping for one hole: its spawned object, its world position and its radius, which is
    /// also used as the object's x and y scale.
    /// </summary>
    private class Hole {
        public GameObject m_Object;
        public Vector3 m_Pos;
        public float m_Radius;
        public float m_SqrRadius;
    }

    /// <summary>
    /// Running count of created holes, merged ones included. It is used in object names and printed
    /// when the planet is destroyed.
    /// </summary>
    public int _HoleName;
    private Animator _PlanetAnimator;
    private float EffPlanetExplodeTime;
    private float EffBossFightTime;
    /// <summary>
    /// A hole with radius 0.8 or more never merges, whether it is the new hole or an existing one.
    /// </summary>
    private float m_LimitRadius = 0.8f;
    private List<Hole> m_Holes = new List<Hole>();
    private List<int> m_MergedHolesIndexes = new List<int>();
    public List<GameObject> m_HolesInstantiate = new List<GameObject>();

    public void RegisterExplode(Vector3 _Pos, float _Radius) {
        MainController.GameUIController.AddMoney(DataManager.Instance.CurrentPlanetParam.CashGain);

        bool merged = false;
        bool mergeWormHoles = true;

        m_MergedHolesIndexes.Clear();
        if(mergeWormHoles) {
            for(int i = 0; i < m_Holes.Count; i++) {
                Hole other = m_Holes[i];

                // A squared distance of at most 0.02 means the centres lie within about 0.141
                // units of each other.
                if((_Pos - other.m_Pos).sqrMagnitude <= 0.02f && _Radius < m_LimitRadius && other.m_Radius < m_LimitRadius) {
                    merged = true;
                    m_MergedHolesIndexes.Add(i);
                }
            }
        }

        if(merged) {
            int mergeCount = m_MergedHolesIndexes.Count;

            Vector3 mergedPosition = _Pos;
            float mergedRadius = _Radius;
            // Indices were collected in ascending order. Walking them backwards keeps each
            // RemoveAt from shifting indices still to be processed.
            for(int i = mergeCount - 1; i >= 0; i--) {
                int index = m_MergedHolesIndexes[i];
                Hole other = m_Holes[index];

                mergedPosition += other.m_Pos;
                mergedRadius += other.m_Radius;

                m_HolesInstantiate.Remove(other.m_Object);

                Destroy(other.m_Object);
                m_Holes.RemoveAt(index);
            }

            // The position is averaged over the new hole and the merged ones, but the radii are
            // summed. For example, a new hole at (0.1, 0) with radius 0.3 merged with one at (0,
            // 0) with radius 0.4 gives (0.05, 0) with radius 0.7.
            mergedPosition /= mergeCount + 1;


            // CreateHole also runs the centre check, so a merge alone can end the level.
            Hole mergedHole = CreateHole(mergedPosition, mergedRadius);
            m_Holes.Add(mergedHole);
        }
        else {
            m_Holes.Add(CreateHole(_Pos, _Radius));
        }
    }

    private Hole CreateHole(Vector3 _Pos, float _Radius) {
        Hole hole = new Hole();
        hole.m_Pos = _Pos;
        hole.m_Radius = _Radius;
        hole.m_SqrRadius = _Radius * _Radius;

        GameObject newHole = BaseController.InstantiatePrefab(DATA_RESOURCES.PREFAB.HOLE);

        _HoleName++;
        newHole.name = "Hole_" + _HoleName;

        newHole.transform.position = _Pos;
        newHole.transform.localScale = new Vector3(_Radius, _Radius, 1);
        newHole.transform.SetParent(MainController.GameController.HoleParentObject.transform);

        m_HolesInstantiate.Add(newHole);

        hole.m_Object = newHole;

        // The effective radius is the scale times the collider's own radius.
        CheckCenterPlanet(_Pos, _Radius * newHole.GetComponent<CircleCollider2D>().radius);

        return hole;
    }

    public void Regenerate() {
        // -1 marks that no hole has been seen yet, so the first hole is always taken. The loop
        // ends holding the hole closest to the origin.
        float distance = -1;
        Hole hole = null;
        for(int i = 0; i < m_Holes.Count; i++) {
            float newDistance = Vector3.Distance(m_Holes[i].m_Pos, Vector3.zero);

            if(newDistance < distance || distance == -1) {
                hole = m_Holes[i];
                distance = newDistance;
            }
        }

        if(hole != null) {
            // The hole leaves the logical list at once, while its object shrinks for 0.5 seconds
            // before being destroyed.
            m_Holes.Remove(hole);

            GameObject effect = BaseController.InstantiatePrefab(DATA_RESOURCES.PREFAB.REGEN_EFFECT);
            effect.transform.localPosition = hole.m_Pos;
            // The regen effect is sized at one fifth of the hole's scale and destroyed after 2
            // seconds.
            effect.transform.localScale = hole.m_Object.transform.localScale/5;
            effect.transform.SetParent(MainController.GameController.PlanetParentObject.transform);
            effect.GetComponent<ParticleSystem>().Play();
            Destroy(effect, 2);

            hole.m_Object.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.OutQuad).OnComplete(() => {
                Destroy(hole.m_Object);
            });

            m_HolesInstantiate.Remove(hole.m_Object);
        }
    }

    protected void CheckCenterPlanet(Vector3 _Position, float _Radius) {
        // Once PlanetDestroy has set IsLevelEnd, further holes can neither trigger the worm state
        // nor destroy the planet again.
        if(MainController.GameController.IsLevelEnd) {
            return ;
        }

        // For example, a hole of effective radius 0.5 at distance 1.0 sets the worm dying, since
        // 1.0 ≤ 1.1. It does not destroy the planet, because 1.0 > 0.6.
        if(_Position.magnitude <= (_Radius + 0.6f) && !MainController.GameController.WormIsDying) {
            MainController.GameController.SetWormDying();
        }

        if(_Position.magnitude <= (_Radius + 0.1f)) {
            PlanetDestroy();
        }
    }

    public void PlanetDestroy() {
        print("WIN LEVEL: " + DataManager.Instance.SavegameData.CurrentLevel + " , Power Level: " 
            + DataManager.Instance.SavegameData.LevelPower + "\nHoles: " + MainController.HoleManager._HoleName 
            + " , Time: " + System.TimeSpan.FromSeconds(Time.realtimeSinceStartup).ToString().Substring(0, 8));

        MainController.GameController.IsLevelEnd = true;
        StartCoroutine(EndLevel());
    }

    IEnumerator EndLevel() {
        // WaitForSeconds uses scaled time, so at time scale 0.2 this 0.2 second wait lasts about
        // one real second of slow motion.
        Time.timeScale = 0.2f;
        yield return new WaitForSeconds(0.2f);
        Time.timeScale = 1;

        MainController.GameController.IsPlaying = false;
        // Clearing the list means Regenerate finds nothing during the end sequence.
        m_Holes.Clear();

        LoadPlanetExplodeEff();

        yield return new WaitForSeconds(0.2f);

        MainController.GameController.ClearGame();
        MainController.CameraManager.ResetCamera();
        MainController.GameController.PlanetParentObject.transform.DOScale(0, 1);

        // Together with the earlier 0.2 second wait, this lets the explosion animation play out
        // before the planet scale is restored.
        yield return new WaitForSeconds(EffPlanetExplodeTime - 0.2f);

        MainController.GameController.PlanetParentObject.transform.localScale = Vector3.one;

        // Full-screen ads run only on levels above 2 that are not multiples of 4.
        if(DataManager.Instance.SavegameData.CurrentLevel % 4 != 0 && DataManager.Instance.SavegameData.CurrentLevel > 2) {
            MainController.AdController.ShowFullAdsWithMinDelay(null);
        }

        // A true result means a popup took over, so the next level is not loaded here.
        if(!MainController.GameUIController.CheckActionForLevelIncr()) {
            StartCoroutine(LoadNewLevel());
        }
    }

    public IEnumerator LoadNewLevel() {
        Debug.Log("Load New Level: " + DataManager.Instance.SavegameData.CurrentLevel);
        // The level rises by one but is capped at the number of planet levels, so at the cap it
        // stays the same. The log line above shows the level before the increment.
        DataManager.Instance.SavegameData.CurrentLevel = System.Math.Min(DataManager.Instance.SavegameData.CurrentLevel + 1, DataManager.Instance.PlanetLevelDictionary.Count);
        MainController.AnalyticController.LogEvent("Level", "Type", DataManager.Instance.SavegameData.CurrentLevel);

        if(MainController.GameController.IsBossComingSoom) {
            LoadBossFightEff();
            yield return new WaitForSeconds(EffBossFightTime);
        }

        MainController.GameController.GameStart();

        MainController.GameUIController.ProgressLevel.UpdateProgress();
    }

    void LoadPlanetExplodeEff() {
        Animator _Effect = BaseController.InstantiatePrefab(DATA_RESOURCES.PREFAB.PLANET_EXPLODE).GetComponent<Animator>();
        // The length of layer 0's current state, read right after spawning, is taken as the
        // explosion's duration.
        EffPlanetExplodeTime = _Effect.GetCurrentAnimatorStateInfo(0).length;
        Destroy(_Effect.gameObject, 5);
    }

    void LoadBossFightEff() {
        Animator _Effect = BaseController.InstantiatePrefab(DATA_RESOURCES.PREFAB.BOSS_FIGHT_EFFECT).GetComponent<Animator>();
        EffBossFightTime = _Effect.GetCurrentAnimatorStateInfo(0).length;
        Destroy(_Effect.gameObject, EffBossFightTime);
    }
}
