/*
 * Every updateInterval seconds it finds tagged objects that carry a TargetDefintion, lie in a cone
 * ahead and are within aimDistance, and shows a TargetFrame for each. EnumerateTargets must run
 * before ReassignFrames: it rebuilds _targets and decides the lock. ReassignFrames then consumes
 * that list, keeping existing frames, reusing pooled ones and creating the rest through the GUI.
 * The lock goes to the nearest target within lockDistance, is passed to the player's launchers,
 * and is kept while its target stays in view. When the player crashes, the component removes
 * itself and its frames.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetingSystem : MonoBehaviour {
    public string[] targetTags;

    public float updateInterval = 0.5f;

    /// <summary>
    /// Minimum dot product between the direction to a target and this object's forward axis; 0.5
    /// admits targets within 60 degrees.
    /// </summary>
    public float aimAngle = 0.5f;

    public float aimDistance = 2500;

    public float lockDistance = 700;

    public AudioClip lockOnSound;

    public AudioClip loseTargetSound;

    public bool lockEnabled = true;

    private float _lastUpdate;

    private List<TargetDefintion> _targets = new List<TargetDefintion>();

    private List<TargetFrame> _frames = new List<TargetFrame>();

    /// <summary>
    /// Frames without a current target, kept inactive for reuse.
    /// </summary>
    private List<TargetFrame> _framePool = new List<TargetFrame>();

    private TargetDefintion _lockedTarget;

    private PlayerUFS _player;

    // Use this for initialization
    void Start() {
        _player = GameRoot.Player;
    }

    void Update() {
        if (_player.isCrashed) {
            Destroy(this);

            return;
        }

        // Uses Time.fixedTime, and _lastUpdate starts at 0, so the first scan happens once fixed
        // time passes updateInterval.
        if (Time.fixedTime - _lastUpdate > updateInterval) {
            EnumerateTargets();

            ReassignFrames();

            _lastUpdate = Time.fixedTime;
        }
    }

    private void ReassignFrames() {
        int index = 0;

        List<TargetFrame> newFrames = new List<TargetFrame>();

        // find frames that are already used and remove it from pool if necessary
        foreach (TargetFrame frame in _frames) {
            // A frame whose target is still in view keeps it. That target is removed from
            // _targets, so the loop below sees only targets that have no frame.
            if ((index = _targets.IndexOf(frame.targetDef)) > -1) {
                newFrames.Add(frame);

                _targets.RemoveAt(index);

                if (lockEnabled && frame.targetDef == _lockedTarget) {
                    frame.SetLocked();
                } else {
                    frame.SetMarked();
                }
            } else {
                _framePool.Add(frame);
            }
        }

        _frames.Clear();

        _frames = newFrames;

        TargetFrame target;

        foreach (TargetDefintion def in _targets) {
            // Pooled frames are reused first; maxDistance is set only on frames created here.
            if (_framePool.Count > 0) {
                target = _framePool[0];

                target.gameObject.SetActive(true);

                target.name = "TargetFrame (Used)";

                _framePool.RemoveAt(0);

                target.Reset(def);
            } else {
                Debug.Log("TargetingSystem > creating new target frame for " + def.linkedObject);

                target = GameRoot.Gui.ShowTargetFrame(def);

                target.maxDistance = aimDistance;

                target.name = "TargetFrame (Used)";
            }

            _frames.Add(target);

                if (lockEnabled && def == _lockedTarget) {
                    target.SetLocked();
                } else {
                    target.SetMarked();
                }
        }

        // Frames left in the pool are hidden until they are needed.
        foreach (TargetFrame frame in _framePool) {
            frame.gameObject.SetActive(false);

            frame.name = "TargetFrame (Pool)";
        }
    }

    private void EnumerateTargets() {
        _targets.Clear();

        Vector3 playerPosition = _player.position;

        float minDistanceLock = float.MaxValue;

        TargetDefintion newTargetLock = null;

        // An object carrying two listed tags is added once per tag and gets a frame for each
        // entry.
        for (int i = 0; i < targetTags.Length; i++) {
            GameObject[] gos = GameObject.FindGameObjectsWithTag(targetTags[i]);

            // Iterate through them
            if (gos.Length == 0) {
                continue;
            }

            for (int k = 0; k < gos.Length; k++) {
                GameObject target = gos[k];

                if (target.GetComponent<TargetDefintion>() == null) {
                    continue;
                }

                if (target == null) {
                    continue;
                }

                float aimDot = Vector3.Dot((target.transform.position - playerPosition).normalized, transform.forward);

                float distance = Vector3.Distance(target.transform.position, playerPosition);

                // is target within scope of targeting system?
                if (aimDot >= aimAngle && distance < aimDistance) {
                    TargetDefintion newTarget = target.GetComponent<TargetDefintion>();

                    _targets.Add(newTarget);

                    // The nearest target under lockDistance wins: with lockDistance 700, targets
                    // at 650 and 500 make the one at 500 the candidate.
                    if (distance < minDistanceLock && distance < lockDistance) {
                        minDistanceLock = distance;

                        newTargetLock = newTarget;
                    }
                }
            }
        }

        // The lock changes only when there is none or its target has left _targets. A locked
        // target beyond lockDistance but still in the cone and within aimDistance stays locked,
        // even if a closer one appears.
        if (_lockedTarget == null || _targets.IndexOf(_lockedTarget) == -1) {
            if (newTargetLock == null) {
                // Losing a lock with no replacement plays the lose sound and clears the targets of
                // the launchers.
                if (_lockedTarget != null) {

                    // audio is tested as an object, so a sound plays only when an AudioSource is
                    // present.
                    if (loseTargetSound != null && audio) {
                        audio.PlayOneShot(loseTargetSound);
                    }

                    GameRoot.Player.UnlockAllTargets();
                }

                _lockedTarget = null;
            } else {
                Debug.Log("TargetingSystem > lock on new target: " + newTargetLock + " distance " + minDistanceLock);

                _lockedTarget = newTargetLock;

                GameRoot.Player.LockTarget(newTargetLock.linkedObject);

                if (lockOnSound != null && audio) {
                    audio.PlayOneShot(lockOnSound);
                }
            }
        }
    }

    /// <summary>
    /// Runs after Destroy(this) in Update and destroys every frame game object, used or pooled.
    /// </summary>
    void OnDestroy() {
        foreach (TargetFrame f in _frames) {
            if (f != null && f.gameObject != null) {
                Destroy(f.gameObject);
            }
        }

        foreach (TargetFrame f in _framePool) {
            if (f != null && f.gameObject != null) {
                Destroy(f.gameObject);
            }
        }

        _frames.Clear();

        _framePool.Clear();

        _targets.Clear();
    }
}
