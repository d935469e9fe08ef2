/*
 * Keeps dungeon generation assets consistent while they are edited: on each edit update it
 * corrects every asset in the array in place, then rebuilds the display names of their entries.
 * Validation starts with the levels generation list, which yields the smallest and largest level
 * counts. Crosses and monster pools are checked only when that list has entries; the smallest
 * count bounds the end cross levels and the largest sizes the pool list. Every probability group
 * is nudged one point at a time until it sums to 100. Duplicate entries are logged but left in
 * place.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ValidateDungeonToolEditMode : EditModeBaseClass
{
    /// <summary>
    /// Assets edited in place; every change made below is written straight into these objects.
    /// </summary>
    [SerializeField] DungeonGenerationData[] dungeonGenerationData;

    /// <summary>
    /// Validation runs before renaming, so the names are built from the corrected counts, levels
    /// and probabilities.
    /// </summary>
    protected override void EditUpdate()
    {
        ValidationAlgorithm();
        ElementNameFixer();
    }
    /// <summary>
    /// Walks the same nesting as the validation, namely levels with their pool links, crosses with
    /// their end points, and pools with their combos and loot. Each entry builds its own name from
    /// its current values and a name mode.
    /// </summary>
    void ElementNameFixer()
    {
        foreach (DungeonGenerationData data in dungeonGenerationData)
        {
            foreach (LevelsGeneration levelgeneration in data.DungeonGenerationSettings.levelsGeneration)
            {
                levelgeneration.SetElementName(levelgeneration.chosenNumber, levelgeneration.probability, DungeonScriptableElementName.ElementNameMode.LevelProbability);
                foreach (LevelPoolLink levelPoolLink in levelgeneration.levelPoolLink)
                {
                    levelPoolLink.SetElementName(levelPoolLink.level, levelPoolLink.poolLevel, DungeonScriptableElementName.ElementNameMode.LevelPoolLevel);
                }
            }
            foreach (CrossesGeneration crossesGeneration in data.DungeonGenerationSettings.crossesGeneration)
            {
                crossesGeneration.SetElementName(crossesGeneration.chosenNumber, crossesGeneration.probability, DungeonScriptableElementName.ElementNameMode.CrossProbability);
                foreach (EndCrossPointGeneration endCrossPointGeneration in crossesGeneration.endCrossPointGeneration)
                {
                    endCrossPointGeneration.SetElementName(endCrossPointGeneration.byEndNodeLevel, endCrossPointGeneration.probability, DungeonScriptableElementName.ElementNameMode.EndNodeProbability);
                }
            }
            foreach (MonsterPool monsterPools in data.DungeonGenerationSettings.monsterPools)
            {
                monsterPools.SetElementName(monsterPools.level);
                // Combo generations may be null here; they become an empty list, so this pool's
                // loot is still named.
                if (monsterPools.monsterComboGenerations == null) monsterPools.monsterComboGenerations = new MonsterComboGeneration[0];
                foreach (MonsterComboGeneration monsterComboGeneration in monsterPools.monsterComboGenerations)
                {
                    monsterComboGeneration.SetElementName(monsterComboGeneration.probability, monsterComboGeneration.leftMonster, monsterComboGeneration.midMonster, monsterComboGeneration.rightMonster);
                }
                foreach (LootGeneration lootGeneration in monsterPools.lootGenerations)
                {
                    lootGeneration.SetElementName(lootGeneration.probability, lootGeneration.rarity);
                }
            }
            
        }
    }
    /// <summary>
    /// The levels check must run first, because it fills the two bounds that the other two checks
    /// need.
    /// </summary>
    void ValidationAlgorithm()
    {

        foreach (DungeonGenerationData data in dungeonGenerationData)
        {
            // These starting values let the first level count replace both. They stay unchanged
            // only when the levels check returns false, and then neither bound is used.
            int minDungeonLevelNumber = 1000;
            int maxDungeonLevelNumber = -1;

            if (ValidateLevelsGeneration(data, ref minDungeonLevelNumber, ref maxDungeonLevelNumber))
            {
                ValidateCrossesGeneration(data, minDungeonLevelNumber);
                ValidateMonsterPoolCreation(data, maxDungeonLevelNumber);
            }
        }
    }

    /// <summary>
    /// Returns false for a null or empty list. Otherwise it fixes each level entry, logs duplicate
    /// counts, balances the probabilities and returns true, with the two bounds narrowed to the
    /// smallest and largest corrected counts.
    /// </summary>
    private bool ValidateLevelsGeneration(DungeonGenerationData _dungeon, ref int _minDungeonLevelNumber, ref int _maxDungeonLevelNumber)
    {

        if (_dungeon.DungeonGenerationSettings.levelsGeneration == null || _dungeon.DungeonGenerationSettings.levelsGeneration.Length == 0)
        {
            return false;
        }

        // Reset values
        foreach (LevelsGeneration level in _dungeon.DungeonGenerationSettings.levelsGeneration)
        {
            // A zero or negative level count is replaced with 2, so the first link list below
            // always holds at least one link.
            if (level.chosenNumber <= 0) level.chosenNumber = 2;
            // The bounds are read after the replacement with 2, so neither falls below 1.
            if (level.chosenNumber < _minDungeonLevelNumber) _minDungeonLevelNumber = level.chosenNumber;
            if (level.chosenNumber > _maxDungeonLevelNumber) _maxDungeonLevelNumber = level.chosenNumber;

            if (level.levelPoolLink == null) level.levelPoolLink = new List<LevelPoolLink>();

            // These two loops size the list to chosenNumber - 1 links: with chosenNumber 4, a list
            // of 6 is trimmed to 3 and a list of 1 grows to 3.
            while(level.levelPoolLink.Count >= level.chosenNumber)
                level.levelPoolLink.RemoveAt(level.levelPoolLink.Count - 1);

            while(level.levelPoolLink.Count < (level.chosenNumber - 1))
                level.levelPoolLink.Add(new LevelPoolLink());

            for (int i = 0; i < level.levelPoolLink.Count; i++)
            {
                // Links are renumbered 1, 2, 3 and so on in list order, overwriting whatever level
                // they held.
                level.levelPoolLink[i].level = i + 1;
                // A link whose pool level matches no pool falls back to its own level; with pools
                // at levels 1 to 3, a link at level 2 pointing to pool 7 becomes 2. This lookup
                // sees the pool list as it is before ValidateMonsterPoolCreation resizes and
                // renumbers it later in the same pass.
                if (_dungeon.DungeonGenerationSettings.monsterPools.Find(x => x.level == level.levelPoolLink[i].poolLevel) == null)
                    level.levelPoolLink[i].poolLevel = level.levelPoolLink[i].level;
            }
        }

        // Repeated Elements
        var duplicates = _dungeon.DungeonGenerationSettings.levelsGeneration.ToList()
                                .GroupBy(x => x.chosenNumber)
                                .Where(g => g.Count() > 1)
                                .Select(g => g.Key)
                                .ToList();

        // Entries sharing a level count are only reported; both stay in the list and both count
        // toward the probability sum below.
        foreach (int level in duplicates)
        {
            Debug.Log("The Levels Generation has a duplicate on Level Generation chance\n");
            Debug.Log("Levels Number Duplicated: " + level + "\n");
        }

        // 100% Probability Check
        int result = 0;
        foreach (LevelsGeneration level in _dungeon.DungeonGenerationSettings.levelsGeneration) result += level.probability;

        // Each pass takes one point from every entry still above zero, in list order, and stops as
        // soon as the sum reaches 100. For 50, 40 and 30 (sum 120), six full passes give 44, 34
        // and 24, and the seventh stops after the second entry, leaving 43, 33 and 24.
        while (result > 100)
        {
            foreach (LevelsGeneration level in _dungeon.DungeonGenerationSettings.levelsGeneration)
            {
                if (level.probability - 1 < 0) continue;

                level.probability--;
                result--;

                if (result <= 100) break;
            }
        }
        // Raising works the same way, adding one point per entry and skipping entries already at
        // 100; 30 and 30 become 50 and 50 after twenty passes. The list has at least one entry
        // here, so the loop ends.
        while (result < 100)
        {

            foreach (LevelsGeneration level in _dungeon.DungeonGenerationSettings.levelsGeneration)
            {
                if (level.probability + 1 > 100) continue;

                level.probability++;
                result++;
                if (result >= 100) break;
            }
        }

        // Reached only with a non-empty list, which lets the caller go on to crosses and pools.
        return true;
    }

    /// <summary>
    /// Balances the cross probabilities, then for each cross raises low end node levels, balances
    /// its end point probabilities and logs duplicate end levels. Finally it logs duplicate cross
    /// counts. A null or empty cross list is left as it is.
    /// </summary>
    private void ValidateCrossesGeneration(DungeonGenerationData _dungeon, int _minDungeonLevelNumber)
    {

        if (_dungeon.DungeonGenerationSettings.crossesGeneration == null || _dungeon.DungeonGenerationSettings.crossesGeneration.Length == 0)
        {
            return;
        }

        int result = 0;
        // 100% Probability Check
        foreach (CrossesGeneration crossesGeneration in _dungeon.DungeonGenerationSettings.crossesGeneration)
            result += crossesGeneration.probability;
        // Uses the same one-point-per-entry balancing as the level probabilities; the early return
        // guarantees at least one entry, so both loops end.
        while (result > 100)
        {
            foreach (CrossesGeneration crossesGeneration in _dungeon.DungeonGenerationSettings.crossesGeneration)
            {
                if (crossesGeneration.probability - 1 < 0) continue;

                crossesGeneration.probability--;
                result--;
                
                if (result <= 100) break;
            }
        }
        while (result < 100)
        {
            foreach (CrossesGeneration crossesGeneration in _dungeon.DungeonGenerationSettings.crossesGeneration)
            {
                if (crossesGeneration.probability + 1 > 100) continue;

                crossesGeneration.probability++;
                result++;
                if (result >= 100) break;
            }
        }

        // Reset Values
        foreach (CrossesGeneration crossesGeneration in _dungeon.DungeonGenerationSettings.crossesGeneration)
        {
            int result2 = 0;

            // Crosses without end points are skipped; their sum of 0 could not be raised to 100 by
            // the loops below.
            if (crossesGeneration.endCrossPointGeneration == null || crossesGeneration.endCrossPointGeneration.Length == 0)
            {
                continue;
            }

            // Each end point's level is raised until the level plus the smallest level count is at
            // least 2. With a smallest count of 2, a level of -3 becomes 0 and any level of 0 or
            // more is kept; with a smallest count of 1, levels are raised to at least 1.
            foreach (EndCrossPointGeneration endCrossPointGeneration in crossesGeneration.endCrossPointGeneration)
            {
                while (endCrossPointGeneration.byEndNodeLevel + _minDungeonLevelNumber < 2) endCrossPointGeneration.byEndNodeLevel += 1;
                result2 += endCrossPointGeneration.probability;
            }

            // Balanced to 100 for each cross separately, independent of the other crosses.
            while (result2 > 100)
            {
                foreach (EndCrossPointGeneration endCrossPointGeneration in crossesGeneration.endCrossPointGeneration)
                {
                    if (endCrossPointGeneration.probability - 1 < 0) continue;

                    endCrossPointGeneration.probability--;
                    result2--;

                    if (result2 <= 100) break;
                }
            }
            while (result2 < 100)
            {
                foreach (EndCrossPointGeneration endCrossPointGeneration in crossesGeneration.endCrossPointGeneration)
                {
                    if (endCrossPointGeneration.probability + 1 > 100) continue;

                    endCrossPointGeneration.probability++;
                    result2++;
                    if (result2 >= 100) break;
                }
            }

            // Duplicates are checked after the raising above, so two levels lifted to the same
            // value are reported too.
            var duplicates = crossesGeneration.endCrossPointGeneration.ToList()
                             .GroupBy(x => x.byEndNodeLevel)
                             .Where(g => g.Count() > 1)
                             .Select(g => g.Key)
                             .ToList();

            foreach (int value in duplicates)
            {
                Debug.Log("The EndCross Generation has a duplicate on " + crossesGeneration.chosenNumber + " Crosses Element\n");
                Debug.Log("End Node Level Duplicated: " + value + "\n");
            }
        }


        // Repeated Elements
        var duplicates2 = _dungeon.DungeonGenerationSettings.crossesGeneration.ToList()
                                .GroupBy(x => x.chosenNumber)
                                .Where(g => g.Count() > 1)
                                .Select(g => g.Key)
                                .ToList();

        // Crosses sharing a chosen count are only logged, neither merged nor removed.
        foreach (int crosses in duplicates2)
        {
            Debug.Log("The Crosses Generation has a duplicate on Cross Generation chance\n");
            Debug.Log("Crosses Number Duplicated: " + crosses + "\n");
        }
    }

    /// <summary>
    /// Sizes the pool list from the largest level count and renumbers the pools. Then, for each
    /// pool, it balances combo and loot probabilities and logs duplicate combos and rarities. A
    /// null pool list is first replaced with an empty one.
    /// </summary>
    private void ValidateMonsterPoolCreation(DungeonGenerationData dungeon, int _maxDungeonLevelNumber)
    {
        if (dungeon.DungeonGenerationSettings.monsterPools == null) dungeon.DungeonGenerationSettings.monsterPools = new List<MonsterPool>();

        // The two loops leave exactly max - 1 pools: a largest count of 5 gives pools for levels 1
        // to 4, and a largest count of 1 empties the list. Removal takes from the end, so the
        // earliest pools keep their data.
        while (dungeon.DungeonGenerationSettings.monsterPools.Count >= _maxDungeonLevelNumber)
            dungeon.DungeonGenerationSettings.monsterPools.RemoveAt(dungeon.DungeonGenerationSettings.monsterPools.Count - 1);

        while (dungeon.DungeonGenerationSettings.monsterPools.Count < _maxDungeonLevelNumber - 1)
            dungeon.DungeonGenerationSettings.monsterPools.Add(new MonsterPool());

        for (int i = 0; i < dungeon.DungeonGenerationSettings.monsterPools.Count; i++)
        {
            // The pool-level lookup in ValidateLevelsGeneration matches against this 1-to-n
            // numbering on the next update.
            dungeon.DungeonGenerationSettings.monsterPools[i].level = i + 1;
        
            // Possible Monster Generation Combos. A pool without combos gets an empty list and
            // its combo balancing is skipped, so its loot is still checked below.
            if (dungeon.DungeonGenerationSettings.monsterPools[i].monsterComboGenerations == null) dungeon.DungeonGenerationSettings.monsterPools[i].monsterComboGenerations = new MonsterComboGeneration[0];

            int result = 0;
            foreach (MonsterComboGeneration monsterCombo in dungeon.DungeonGenerationSettings.monsterPools[i].monsterComboGenerations)
                result += monsterCombo.probability;
            
            while(result > 100)
            {
                foreach (MonsterComboGeneration monsterCombo in dungeon.DungeonGenerationSettings.monsterPools[i].monsterComboGenerations)
                {
                    if (monsterCombo.probability - 1 < 0) continue;

                    monsterCombo.probability--;
                    result--;

                    if (result <= 100) break;
                }
            }
            // The length check is needed because an empty combo array sums to 0 and nothing could
            // raise it.
            while (result < 100 && dungeon.DungeonGenerationSettings.monsterPools[i].monsterComboGenerations.Length > 0)
            {
                foreach (MonsterComboGeneration monsterCombo in dungeon.DungeonGenerationSettings.monsterPools[i].monsterComboGenerations)
                {
                    if (monsterCombo.probability + 1 > 100) continue;

                    monsterCombo.probability++;
                    result++;
                    if (result >= 100) break;
                }
            }

            // Combos are keyed by left, mid and right monster joined with spaces. Only the same
            // three monsters in the same slots count as a duplicate; the same monsters in a
            // different order do not.
            var duplicates = dungeon.DungeonGenerationSettings.monsterPools[i].monsterComboGenerations.ToList()
                                .GroupBy(x => (x.leftMonster.ToString() + " " + x.midMonster.ToString() + " " + x.rightMonster.ToString()))
                                .Where(g => g.Count() > 1)
                                .Select(g => g.Key)
                                .ToList();
            foreach (string value in duplicates)
            {
                Debug.Log(dungeon.DungeonGenerationSettings.monsterPools[i].level + " Pool Level in Monster Pool has a duplicate on Monster Combo chance\n");
                Debug.Log("Monster Combo Duplicated: " + value + "\n");
            }

            // A pool with no loot entries skips loot balancing through continue, so later pools
            // are still processed.
            if (dungeon.DungeonGenerationSettings.monsterPools[i].lootGenerations == null || dungeon.DungeonGenerationSettings.monsterPools[i].lootGenerations.Length == 0) continue;

            // Possible Loot Generation Combos

            result = 0;
            // result is reused here, restarted at zero for the loot sum.
            foreach (LootGeneration lootCombo in dungeon.DungeonGenerationSettings.monsterPools[i].lootGenerations)
                result += lootCombo.probability;

            while (result > 100)
            {
                foreach (LootGeneration lootCombo in dungeon.DungeonGenerationSettings.monsterPools[i].lootGenerations)
                {
                    if (lootCombo.probability - 1 < 0) continue;

                    lootCombo.probability--;
                    result--;

                    if (result <= 100) break;
                }
            }
            // The continue above guarantees at least one loot entry, so raising ends.
            while (result < 100)
            {
                foreach (LootGeneration lootCombo in dungeon.DungeonGenerationSettings.monsterPools[i].lootGenerations)
                {
                    if (lootCombo.probability + 1 > 100) continue;

                    lootCombo.probability++;
                    result++;
                    if (result >= 100) break;
                }
            }

            // Loot entries count as duplicates when their rarity names match; they are only
            // logged.
            var duplicates1 = dungeon.DungeonGenerationSettings.monsterPools[i].lootGenerations.ToList()
                                .GroupBy(x => x.rarity.ToString())
                                .Where(g => g.Count() > 1)
                                .Select(g => g.Key)
                                .ToList();
            foreach (string value in duplicates1)
            {
                Debug.Log(dungeon.DungeonGenerationSettings.monsterPools[i].level + " Pool Level in Monster Pool has a duplicate on Loot chance\n");
                Debug.Log("Loot Change Duplicated: " + value + "\n");

            }
        }
    }
}
