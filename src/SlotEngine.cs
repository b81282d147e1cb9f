/*
 * Builds five reels as Line components under the parent behaviour's transform and spins them with
 * coroutines started on that parent, since this class is not a MonoBehaviour. A spin gives each
 * reel a step count in currentRollCount; RepeatAction counts it down one step every rollSpeed
 * seconds, and RepeatMatch checks once a second until every count is zero before calling the match
 * callback. The normal spin also counts left-to-right scatter hits in scatterFoundOnReel and
 * lengthens the later reels. Call FindMatch only after that callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class SlotEngine
{
    private Transform[] lines;
    private Line[] lineList;

    private int totalSymbols;
    private float rollSpeed;
    /// <summary>
    /// Extra steps per reel index, so reels further right spin longer and stop later.
    /// </summary>
    private int rollTime;
    private MonoBehaviour parentClass;
    /// <summary>
    /// Count of consecutive reels from reel 0 whose isC2TileOnLine(3) check passed in the current
    /// normal spin; reset at the start of each spin.
    /// </summary>
    private int scatterFoundOnReel;

    public SlotEngine(GameObject cellItemPrefab, bool isNormalGame, Vector2 offset, Vector3 cellSize, Vector3 cellScale, float RollSpeed, int RollTime, MonoBehaviour ParentClass)
    {
        totalSymbols = PayData.totalSymbols;
        lines = new Transform[5];
        lineList = new Line[5];
        rollTime = RollTime;
        rollSpeed = RollSpeed;
        parentClass = ParentClass;

        InitArena(cellItemPrefab, isNormalGame, offset, cellSize, cellScale);
        ClearChoice();
    }


    private void InitArena(GameObject cellItemPrefab, bool isNormalGame, Vector2 offset, Vector3 cellSize, Vector3 cellScale)
    {
        // Normal and free games read different strip tables; reel i uses row i, so a table needs
        // at least five rows.
        int[][] reelSequences = isNormalGame ? PayData.normalGameStripTable : PayData.freeGameStripTable;


        for (int i = 0; i < 5; i++)
        {
            //Create a single line   
            GameObject baseObject = new GameObject();
            baseObject.name = "Base" + (i + 1).ToString("000");
            baseObject.transform.parent = parentClass.transform;

            GameObject lineObject = new GameObject();
            lineObject.transform.parent = baseObject.transform;

            Line lineComponent = lineObject.AddComponent<Line>();
            lineComponent.lineNumber = i;
            lineComponent.reelSequence = reelSequences;
            int sequenceLength = reelSequences[i].Length;
            lineComponent.lastTileSequencePosition = UnityEngine.Random.Range(0, sequenceLength);

            if (isNormalGame)
            {
                // A stored -1 marks an unset slot, so the random pick is saved; otherwise the
                // saved position replaces it and the normal game reopens with the same reels,
                // while free games always start at random.
                if (SlotMemory.memory.normalGameTileStateArray[i] == -1)
                {
                    SlotMemory.memory.normalGameTileStateArray[i] = lineComponent.lastTileSequencePosition;
                }
                else
                {
                    lineComponent.lastTileSequencePosition = SlotMemory.memory.normalGameTileStateArray[i];
                }

            }

            Transform lineTransform = lineObject.transform;
            lines[i] = lineTransform;
            lineTransform.parent = baseObject.transform;
            // Reels sit cellSize.x apart, shifted left by offset.x cells; with SlotMachine's
            // defaults reel 0 lands at x ≈ -7.59 and reel 4 at x ≈ -0.63, all at z ≈ 0.82.
            lineTransform.localPosition = (i - offset.x) * Vector3.right * cellSize.x + Vector3.forward * cellSize.y * offset.y;
            lineTransform.localScale = Vector3.one;
            lineObject.name = "Line" + (i + 1).ToString("000");
            // ClearChoice dereferences every one of these seven slots right after construction, so
            // InitLine must fill them all.
            lineComponent.items = new Tile[7];
            lineComponent.InitLine(cellItemPrefab, rollSpeed, cellSize, cellScale, lineTransform);
            lineList[i] = lineComponent;
        }
    }

    public void ClearChoice()
    {
        foreach (Line line in lineList)
        {
            foreach (Tile tile in line.items)
            {
                tile.UnSetChoice();
            }
        }
    }

    public void DoRollNormal(Action FindMatchCallBack, AudioSource stopSound, AudioSource[] C2HitSounds, AudioSource longRollSound)
    {
        scatterFoundOnReel = 0;
        // line and CurrentLine are declared inside the loop so each lambda captures its own reel,
        // not the loop counter.
        for (int lineNumber = 0; lineNumber < 5; lineNumber++)
        {
            Transform line = lines[lineNumber];
            Line CurrentLine = lineList[lineNumber];

            // Random.Range(0, 5) gives 0 to 4, so reel i runs 8+i·rollTime to 12+i·rollTime steps;
            // with rollTime 6 reel 0 gets 8–12 and reel 4 gets 32–36, so reels stop left to right.
            CurrentLine.currentRollCount = UnityEngine.Random.Range(0, 5) + 8 + lineNumber * rollTime;
            parentClass.StartCoroutine(RepeatAction(CurrentLine, rollSpeed,
                                () => { line.SendMessage("RollCells", true, SendMessageOptions.DontRequireReceiver); },
                                () =>
                                {

                                    // Runs one step before this reel stops; a hit counts only if
                                    // this reel is next in the unbroken chain from reel 0, so a
                                    // reel without a hit ends the chain.
                                    if (CurrentLine.lineNumber == scatterFoundOnReel && CurrentLine.isC2TileOnLine(3))
                                    {
                                        C2HitSounds[scatterFoundOnReel % C2HitSounds.Length].Play();
                                        scatterFoundOnReel++;
                                        if (scatterFoundOnReel == 3)
                                        {
                                            longRollSound.Play();
                                        }
                                        // From the second hit on, every reel to the right gets 30
                                        // more steps: two hits make reels 2–4 spin 1.2 s longer at
                                        // rollSpeed 0.04, and a third hit adds 30 more to reels 3
                                        // and 4.
                                        if (scatterFoundOnReel > 1)
                                        {
                                            for (int lineToReactivate = scatterFoundOnReel; lineToReactivate < 5; lineToReactivate++)
                                            {
                                                lineList[lineToReactivate].currentRollCount += 30;
                                            }
                                        }
                                    }


                                    stopSound.Play();

                                },
                                () => { line.SendMessage("RollCells", false, SendMessageOptions.DontRequireReceiver); }
                                ));
        }
        parentClass.StartCoroutine(RepeatMatch(1, FindMatchCallBack));
    }

    public void DoRollFreeSpin(Action FindMatchCallBack, AudioSource stopSound)
    {
        scatterFoundOnReel = 0;
        for (int lineNumber = 0; lineNumber < 5; lineNumber++)
        {
            Transform line = lines[lineNumber];
            // Reels 0–4 get delays 3, 4, 5, 4, 3; with rollTime 6 that is 28, 34, 40, 34, 28
            // steps, so the outer reels stop first and the middle reel last.
            int lineSpeedDelay = 5 - Mathf.Abs(2 - lineNumber);
            Line CurrentLine = lineList[lineNumber];

            CurrentLine.currentRollCount = 10 + lineSpeedDelay * rollTime;
            parentClass.StartCoroutine(RepeatAction(CurrentLine, rollSpeed,
                                () => { line.SendMessage("RollCells", true, SendMessageOptions.DontRequireReceiver); },
                                () =>
                                {
                                    stopSound.Play();
                                },
                                () => { line.SendMessage("RollCells", false, SendMessageOptions.DontRequireReceiver); }
                                ));
        }
        parentClass.StartCoroutine(RepeatMatch(1, FindMatchCallBack));
    }

    /// <summary>
    /// The caller must start this with StartCoroutine; it waits dTime seconds, then invokes
    /// callback once.
    /// </summary>
    public IEnumerator DelayAction(float dTime, Action callback)
    {
        yield return new WaitForSeconds(dTime);
        callback();
    }

    /// <summary>
    /// Runs one step per call and then reschedules itself. While the count is above 1 it spins
    /// (rollCallback). On the step where the count is 1 it stops the reel (stopCallback).
    /// lastStepCallback fires once, when the count drops to 1, one dTime before the stop. A count
    /// of 0 ends the chain.
    /// </summary>
    private IEnumerator RepeatAction(Line line, float dTime, Action rollCallback, Action lastStepCallback, Action stopCallback)
    {

        // A count of 3 runs: roll, drop to 2, wait; roll, drop to 1, lastStepCallback, wait; stop,
        // drop to 0, end. A count of 0 or less stops at once and ends.
        if (line.currentRollCount > 1)
        {
            rollCallback();
        }
        else { stopCallback(); }
        if (--line.currentRollCount > 0)
        {
            if (line.currentRollCount == 1)
            { lastStepCallback(); }
            yield return new WaitForSeconds(dTime);
            // Each step starts a new coroutine on the parent instead of looping, so the chain ends
            // if the parent's GameObject is disabled or destroyed.
            parentClass.StartCoroutine(RepeatAction(line, dTime, rollCallback, lastStepCallback, stopCallback));
        }
    }

    private IEnumerator RepeatMatch(float dTime, Action callback)
    {

        if (IsAllLinesStop())
        {
            callback();
        }
        else
        {
            yield return new WaitForSeconds(dTime);
            parentClass.StartCoroutine(RepeatMatch(dTime, callback));
        }
    }

    /// <summary>
    /// A reel counts as stopped only once its count is 0 or below, which RepeatAction reaches on
    /// its stop step.
    /// </summary>
    private bool IsAllLinesStop()
    {
        for (int lineNumber = 0; lineNumber < 5; lineNumber++)
        {
            if (lineList[lineNumber].currentRollCount > 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Runs FindAllMatches over the current reels before returning, so the caller can score and
    /// highlight at once; SlotMachine passes baseY 2.
    /// </summary>
    public Slotmatch.FindMatch FindMatch(int baseY)
    {
        Slotmatch.FindMatch FM = new Slotmatch.FindMatch(lineList, baseY);
        FM.FindAllMatches();
        return FM;
    }
}
