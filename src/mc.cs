/*
 * Drives a top-down minimap in which a coroutine keeps a player icon and a target marker placed
 * over the map, while a click handler steps the map camera through four zoom levels. Every 0.1 s,
 * MapManager copies the followed object's x and z to the player icon. It turns that icon, and the
 * fuel and repair icons, to match the object's heading, and puts the target marker on a
 * destination chosen from the job state. Clicked cycles mapZoom 4→1→2→3→4, sets the camera size
 * and icon scales for each level, and then restores the icon rotations recorded in Awake and
 * Start. Object references come from Main, Awake or the Inspector and must exist before Start,
 * which starts the coroutine and calls Clicked twice.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class mc : MonoBehaviour
{
    /// <summary>
    /// Orthographic camera whose size Clicked sets for zoom levels 1 to 3 and which it disables at
    /// level 4.
    /// </summary>
    public Camera camMap;
    public GameObject cameraMap;
    /// <summary>
    /// Object whose x, z and heading the player icon copies on each MapManager tick.
    /// </summary>
    public GameObject camMapTarget;
    public GameObject playerMap;
    /// <summary>
    /// Destination marker that MapManager moves; only its x and z are written, so its height stays
    /// wherever it was placed.
    /// </summary>
    public GameObject mapTarget;
    public GameObject mapFuel1;
    public GameObject mapFuel2;
    public GameObject mapRepair1;
    public GameObject mapRepair2;
    public GameObject mapRepair3;
    /// <summary>
    /// Object whose position the marker takes in a job that is not chassis-only, while
    /// botonEnganche.enganchado is false.
    /// </summary>
    public GameObject acoplado;
    public BotonEnganche botonEnganche;
    public LevelManager levelManager;
    public StatusManager statusManager;
    /// <summary>
    /// Current zoom level, 1 to 4, stepped by Clicked. From the default of 3, the two calls in
    /// Start leave it at 1. Any other value makes Clicked change nothing except resetting the icon
    /// rotations.
    /// </summary>
    public int mapZoom = 3;
    /// <summary>
    /// Map images indexed by the number passed to SetMap.
    /// </summary>
    public Texture[] textures;
    public MeshRenderer mapRenderer;
    /// <summary>
    /// Set by Start when the saved IsInMission value is 0. While it is true, the marker is parked
    /// at x = 100000 instead of following a zone.
    /// </summary>
    public bool freeRide;
    /// <summary>
    /// While true, MapManager stops turning the fuel and repair icons, so they keep the rotation
    /// that Clicked last restored.
    /// </summary>
    public bool bigMapOn;
    /// <summary>
    /// Fuel and repair icon rotations captured in Awake and again in Start, then written back on
    /// every Clicked call.
    /// </summary>
    public Quaternion fuel1InitRot;
    public Quaternion fuel2InitRot;
    public Quaternion repair1InitRot;
    public Quaternion repair2InitRot;
    public Quaternion repair3InitRot;

    /// <summary>
    /// Endless loop with one pass per 0.1 s: it places the player icon, turns the icons, then
    /// positions the marker. It must be started with StartCoroutine, as Start does.
    /// </summary>
    public virtual IEnumerator MapManager()
    {
        Vector3 position;
        while (true)
        {
            // Each read-modify-write pair copies x and then z from camMapTarget and keeps the
            // icon's own y. For example, a target at (12, 0, -40) moves an icon at (5, 50, 7) to
            // (12, 50, -40).
            position = playerMap.transform.position;
            position.x = camMapTarget.transform.position.x;
            playerMap.transform.position = position;
            position = playerMap.transform.position;
            position.z = camMapTarget.transform.position.z;
            playerMap.transform.position = position;
            // Pitch is fixed at -90 and yaw is the followed object's yaw plus 180, so a yaw of 30
            // gives 210. Euler handles sums above 360.
            playerMap.transform.rotation = Quaternion.Euler(-90, camMapTarget.transform.rotation.eulerAngles.y + 180, 0.0f);
            // Skipped while bigMapOn is set, leaving these icons at the rotation Clicked restored.
            if (!bigMapOn) {
                mapFuel1.transform.rotation = Quaternion.Euler(-90, camMapTarget.transform.rotation.eulerAngles.y + 180, 0.0f);
                mapFuel2.transform.rotation = Quaternion.Euler(-90, camMapTarget.transform.rotation.eulerAngles.y + 180, 0.0f);
                mapRepair1.transform.rotation = Quaternion.Euler(-90, camMapTarget.transform.rotation.eulerAngles.y + 180, 0.0f);
                mapRepair2.transform.rotation = Quaternion.Euler(-90, camMapTarget.transform.rotation.eulerAngles.y + 180, 0.0f);
                mapRepair3.transform.rotation = Quaternion.Euler(-90, camMapTarget.transform.rotation.eulerAngles.y + 180, 0.0f);
            }
            // Picks the marker's destination. In a chassis-only job, it uses the first active
            // parking zone once truckLoaded is set, or the first active cargo zone before that.
            // Otherwise it uses acoplado until enganchado is set, then the first active parking
            // zone.
            if (!freeRide) {
                if (statusManager.onlyChasisJob) {
                    if (statusManager.truckLoaded) {
                        // Parking zones are tried in order 0, 1, 2 and the first active one wins.
                        // If none is active, the marker keeps its previous position. An index is
                        // read only when the earlier ones are inactive, and it must then exist or
                        // indexing throws.
                        if (levelManager.parkingZone[0].activeSelf) {
                            position = mapTarget.transform.position;
                            position.x = levelManager.parkingZone[0].transform.position.x;
                            mapTarget.transform.position = position;
                            position = mapTarget.transform.position;
                            position.z = levelManager.parkingZone[0].transform.position.z;
                            mapTarget.transform.position = position;
                        }
                        else
                        {
                            if (levelManager.parkingZone[1].activeSelf) {
                                position = mapTarget.transform.position;
                                position.x = levelManager.parkingZone[1].transform.position.x;
                                mapTarget.transform.position = position;
                                position = mapTarget.transform.position;
                                position.z = levelManager.parkingZone[1].transform.position.z;
                                mapTarget.transform.position = position;
                            }
                            else
                            {
                                if (levelManager.parkingZone[2].activeSelf) {
                                    position = mapTarget.transform.position;
                                    position.x = levelManager.parkingZone[2].transform.position.x;
                                    mapTarget.transform.position = position;
                                    position = mapTarget.transform.position;
                                    position.z = levelManager.parkingZone[2].transform.position.z;
                                    mapTarget.transform.position = position;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same first-active-wins rule over cargo zones 0 to 2; with none active,
                        // the marker stays where it was.
                        if (levelManager.cargoZone[0].activeSelf) {
                            position = mapTarget.transform.position;
                            position.x = levelManager.cargoZone[0].transform.position.x;
                            mapTarget.transform.position = position;
                            position = mapTarget.transform.position;
                            position.z = levelManager.cargoZone[0].transform.position.z;
                            mapTarget.transform.position = position;
                        }
                        else
                        {
                            if (levelManager.cargoZone[1].activeSelf) {
                                position = mapTarget.transform.position;
                                position.x = levelManager.cargoZone[1].transform.position.x;
                                mapTarget.transform.position = position;
                                position = mapTarget.transform.position;
                                position.z = levelManager.cargoZone[1].transform.position.z;
                                mapTarget.transform.position = position;
                            }
                            else
                            {
                                if (levelManager.cargoZone[2].activeSelf) {
                                    position = mapTarget.transform.position;
                                    position.x = levelManager.cargoZone[2].transform.position.x;
                                    mapTarget.transform.position = position;
                                    position = mapTarget.transform.position;
                                    position.z = levelManager.cargoZone[2].transform.position.z;
                                    mapTarget.transform.position = position;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Before enganchado is set, the marker follows acoplado on every tick, so it
                    // tracks that object if it moves.
                    if (!botonEnganche.enganchado) {
                        position = mapTarget.transform.position;
                        position.x = acoplado.transform.position.x;
                        mapTarget.transform.position = position;
                        position = mapTarget.transform.position;
                        position.z = acoplado.transform.position.z;
                        mapTarget.transform.position = position;
                    }
                    else
                    {
                        // After enganchado is set, the marker uses the same first-active
                        // parking-zone search as the loaded chassis-only case.
                        if (levelManager.parkingZone[0].activeSelf) {
                            position = mapTarget.transform.position;
                            position.x = levelManager.parkingZone[0].transform.position.x;
                            mapTarget.transform.position = position;
                            position = mapTarget.transform.position;
                            position.z = levelManager.parkingZone[0].transform.position.z;
                            mapTarget.transform.position = position;
                        }
                        else
                        {
                            if (levelManager.parkingZone[1].activeSelf) {
                                position = mapTarget.transform.position;
                                position.x = levelManager.parkingZone[1].transform.position.x;
                                mapTarget.transform.position = position;
                                position = mapTarget.transform.position;
                                position.z = levelManager.parkingZone[1].transform.position.z;
                                mapTarget.transform.position = position;
                            }
                            else
                            {
                                if (levelManager.parkingZone[2].activeSelf) {
                                    position = mapTarget.transform.position;
                                    position.x = levelManager.parkingZone[2].transform.position.x;
                                    mapTarget.transform.position = position;
                                    position = mapTarget.transform.position;
                                    position.z = levelManager.parkingZone[2].transform.position.z;
                                    mapTarget.transform.position = position;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // In free ride, the marker's x becomes 100000 with y and z kept. The check skips
                // the write once x already holds that value.
                if (mapTarget.transform.position.x != 100000) {
                    position = mapTarget.transform.position;
                    position.x = 100000;
                    mapTarget.transform.position = position;
                }
            }
            // Waiting 0.1 s instead of one frame means icons can trail the followed object by up
            // to one interval.
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// Waits one second, then replaces the map renderer's texture with textures[number]. It only
    /// runs when started as a coroutine, and a number outside the array throws at the swap. Reading
    /// material gives the renderer its own material instance, so other users of the shared material
    /// are unaffected.
    /// </summary>
    public virtual IEnumerator SetMap(int number)
    {
        yield return new WaitForSeconds(1);
        mapRenderer.material.mainTexture = textures[number];
    }
    /// <summary>
    /// Finds the fuel and repair icons by name and records their starting rotations.
    /// GameObject.Find returns null for a missing or inactive object, and the following transform
    /// access then throws.
    /// </summary>
    public virtual void Awake()
    {
        mapFuel1 = GameObject.Find("FuelMap1");
        mapFuel2 = GameObject.Find("FuelMap2");
        mapRepair1 = GameObject.Find("RepairMap1");
        mapRepair2 = GameObject.Find("RepairMap2");
        mapRepair3 = GameObject.Find("RepairMap3");
        fuel1InitRot = mapFuel1.transform.rotation;
        fuel2InitRot = mapFuel2.transform.rotation;
        repair1InitRot = mapRepair1.transform.rotation;
        repair2InitRot = mapRepair2.transform.rotation;
        repair3InitRot = mapRepair3.transform.rotation;
    }
    /// <summary>
    /// Records the icon rotations again, overwriting the Awake values, before MapManager starts
    /// turning the icons. The restore targets used by Clicked are therefore the rotations as they
    /// stand here.
    /// </summary>
    public virtual void Start()
    {
        fuel1InitRot = mapFuel1.transform.rotation;
        fuel2InitRot = mapFuel2.transform.rotation;
        repair1InitRot = mapRepair1.transform.rotation;
        repair2InitRot = mapRepair2.transform.rotation;
        repair3InitRot = mapRepair3.transform.rotation;
        // Started before the two Clicked calls, but its first pass runs no earlier than the
        // coroutine's first step, so the zoom setup below is already in place.
        StartCoroutine_Auto(MapManager());
        // GetInt returns 0 for a missing key, so a never-saved IsInMission also selects free ride.
        if (PlayerPrefs.GetInt("IsInMission") == 0) {
            freeRide = true;
        }
        // From the default mapZoom of 3, the first call goes to 4 (camera off) and the second to 1
        // (size 110, icon scale 500). The map therefore starts at the smallest orthographic size
        // with all icon scales set.
        Clicked();
        Clicked();
    }
    /// <summary>
    /// Advances one zoom step per call through an else-if chain, so at most one branch runs: 1→2
    /// (size 600, scale 2000), 2→3 (234, 1000), 3→4 (camera off, scales untouched), 4→1 (110, 500).
    /// Only the local x and y of each scale are written; z is kept.
    /// </summary>
    public virtual void Clicked()
    {
        Vector3 scale;
        if (mapZoom == 2) {
            mapZoom = 3;
            camMap.enabled = true;
            camMap.orthographicSize = 234;
            // The player icon keeps a y:x scale ratio of about 1.382 at every level, for example
            // 1463.7 / 1059.1 ≈ 1.382 here and 688.8 / 498.4 ≈ 1.382 at level 1.
            scale = playerMap.transform.localScale;
            scale.x = 1059.1f;
            playerMap.transform.localScale = scale;
            scale = playerMap.transform.localScale;
            scale.y = 1463.7f;
            playerMap.transform.localScale = scale;
            scale = mapTarget.transform.localScale;
            scale.x = 1000;
            mapTarget.transform.localScale = scale;
            scale = mapTarget.transform.localScale;
            scale.y = 1000;
            mapTarget.transform.localScale = scale;
            scale = mapFuel1.transform.localScale;
            scale.x = 1000;
            mapFuel1.transform.localScale = scale;
            scale = mapFuel1.transform.localScale;
            scale.y = 1000;
            mapFuel1.transform.localScale = scale;
            scale = mapFuel2.transform.localScale;
            scale.x = 1000;
            mapFuel2.transform.localScale = scale;
            scale = mapFuel2.transform.localScale;
            scale.y = 1000;
            mapFuel2.transform.localScale = scale;
            scale = mapRepair1.transform.localScale;
            scale.x = 1000;
            mapRepair1.transform.localScale = scale;
            scale = mapRepair1.transform.localScale;
            scale.y = 1000;
            mapRepair1.transform.localScale = scale;
            scale = mapRepair2.transform.localScale;
            scale.x = 1000;
            mapRepair2.transform.localScale = scale;
            scale = mapRepair2.transform.localScale;
            scale.y = 1000;
            mapRepair2.transform.localScale = scale;
            scale = mapRepair3.transform.localScale;
            scale.x = 1000;
            mapRepair3.transform.localScale = scale;
            scale = mapRepair3.transform.localScale;
            scale.y = 1000;
            mapRepair3.transform.localScale = scale;
        }
        else
        {
            if (mapZoom == 3) {
                mapZoom = 4;
                // Level 4 only disables the camera, so the icons keep their level-3 scales until
                // the next click moves to level 1.
                camMap.enabled = false;
            }
            else
            {
                if (mapZoom == 1) {
                    mapZoom = 2;
                    camMap.enabled = true;
                    // The widest view. Icon scales double from level 1's 500 to 2000 while the
                    // camera size grows from 110 to 600.
                    camMap.orthographicSize = 600;
                    scale = playerMap.transform.localScale;
                    scale.x = 2678.9f;
                    playerMap.transform.localScale = scale;
                    scale = playerMap.transform.localScale;
                    scale.y = 3702.3f;
                    playerMap.transform.localScale = scale;
                    scale = mapTarget.transform.localScale;
                    scale.x = 2000;
                    mapTarget.transform.localScale = scale;
                    scale = mapTarget.transform.localScale;
                    scale.y = 2000;
                    mapTarget.transform.localScale = scale;
                    scale = mapFuel1.transform.localScale;
                    scale.x = 2000;
                    mapFuel1.transform.localScale = scale;
                    scale = mapFuel1.transform.localScale;
                    scale.y = 2000;
                    mapFuel1.transform.localScale = scale;
                    scale = mapFuel2.transform.localScale;
                    scale.x = 2000;
                    mapFuel2.transform.localScale = scale;
                    scale = mapFuel2.transform.localScale;
                    scale.y = 2000;
                    mapFuel2.transform.localScale = scale;
                    scale = mapRepair1.transform.localScale;
                    scale.x = 2000;
                    mapRepair1.transform.localScale = scale;
                    scale = mapRepair1.transform.localScale;
                    scale.y = 2000;
                    mapRepair1.transform.localScale = scale;
                    scale = mapRepair2.transform.localScale;
                    scale.x = 2000;
                    mapRepair2.transform.localScale = scale;
                    scale = mapRepair2.transform.localScale;
                    scale.y = 2000;
                    mapRepair2.transform.localScale = scale;
                    scale = mapRepair3.transform.localScale;
                    scale.x = 2000;
                    mapRepair3.transform.localScale = scale;
                    scale = mapRepair3.transform.localScale;
                    scale.y = 2000;
                    mapRepair3.transform.localScale = scale;
                }
                else
                {
                    if (mapZoom == 4) {
                        mapZoom = 1;
                        camMap.enabled = true;
                        camMap.orthographicSize = 110;
                        scale = playerMap.transform.localScale;
                        scale.x = 498.4f;
                        playerMap.transform.localScale = scale;
                        scale = playerMap.transform.localScale;
                        scale.y = 688.8f;
                        playerMap.transform.localScale = scale;
                        scale = mapTarget.transform.localScale;
                        scale.x = 500;
                        mapTarget.transform.localScale = scale;
                        scale = mapTarget.transform.localScale;
                        scale.y = 500;
                        mapTarget.transform.localScale = scale;
                        scale = mapFuel1.transform.localScale;
                        scale.x = 500;
                        mapFuel1.transform.localScale = scale;
                        scale = mapFuel1.transform.localScale;
                        scale.y = 500;
                        mapFuel1.transform.localScale = scale;
                        scale = mapFuel2.transform.localScale;
                        scale.x = 500;
                        mapFuel2.transform.localScale = scale;
                        scale = mapFuel2.transform.localScale;
                        scale.y = 500;
                        mapFuel2.transform.localScale = scale;
                        scale = mapRepair1.transform.localScale;
                        scale.x = 500;
                        mapRepair1.transform.localScale = scale;
                        scale = mapRepair1.transform.localScale;
                        scale.y = 500;
                        mapRepair1.transform.localScale = scale;
                        scale = mapRepair2.transform.localScale;
                        scale.x = 500;
                        mapRepair2.transform.localScale = scale;
                        scale = mapRepair2.transform.localScale;
                        scale.y = 500;
                        mapRepair2.transform.localScale = scale;
                        scale = mapRepair3.transform.localScale;
                        scale.x = 500;
                        mapRepair3.transform.localScale = scale;
                        scale = mapRepair3.transform.localScale;
                        scale.y = 500;
                        mapRepair3.transform.localScale = scale;
                    }
                }
            }
        }
        // Runs after every branch, including for an unmatched mapZoom, so each click undoes
        // MapManager's turning. MapManager turns the icons again on its next tick unless bigMapOn
        // is set.
        mapFuel1.transform.rotation = fuel1InitRot;
        mapFuel2.transform.rotation = fuel2InitRot;
        mapRepair1.transform.rotation = repair1InitRot;
        mapRepair2.transform.rotation = repair2InitRot;
        mapRepair3.transform.rotation = repair3InitRot;
    }
    /// <summary>
    /// Fills the references by name. MapManager and Clicked dereference them, so they must be set
    /// here or in the Inspector before Start runs. levelManager and statusManager both come from
    /// the LevelManager object. If a named object is missing, Find returns null and the chained
    /// GetComponent call throws.
    /// </summary>
    public virtual void Main()
    {
        camMap = (Camera) GameObject.Find("CameraMap").GetComponent(typeof(Camera));
        cameraMap = GameObject.Find("CameraMap");
        camMapTarget = GameObject.Find("ShadowGO");
        playerMap = GameObject.Find("PlayerMap");
        mapTarget = GameObject.Find("TargetMap");
        acoplado = GameObject.Find("Acoplado");
        botonEnganche = (BotonEnganche) GameObject.Find("EngancheButton").GetComponent(typeof(BotonEnganche));
        levelManager = (LevelManager) GameObject.Find("LevelManager").GetComponent(typeof(LevelManager));
        statusManager = (StatusManager) GameObject.Find("LevelManager").GetComponent(typeof(StatusManager));
        mapRenderer = (MeshRenderer) GameObject.Find("Map").GetComponent(typeof(MeshRenderer));
    }
}
