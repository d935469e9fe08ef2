/*
 * Sets up the inn scene. It places the camera and makes sure each potion card is in the player's
 * owned cards. Then Start loads the inn data and picks a path. When the ferryman tutorial is done,
 * it applies the sound setting, may start inn music and may refund ability points and add class
 * cards. It then fades the scene in and either plays the inn particle or starts the inn tutorial.
 * Otherwise it starts the ferryman tutorial. All data passes through EventManager topics.
 */
using Package.EventManager;
using Package.CustomLibrary;

public class MainManagerInn : ManagerBaseClass
{
    protected override void PreInitialization()
    {
        base.PreInitialization();

        // The camera keeps its local x and z, but they are written back as a world position with y
        // set to 0.
        var cameraPos = UnityEngine.Camera.main.transform.localPosition;
        cameraPos.y = 0;

        UnityEngine.Camera.main.transform.position = cameraPos;

    }

    protected override void Initialization()
    {
        base.Initialization();

        var listOfOwnedCards = Package.EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).AbilityCardOwned;

        //Check if the potion has been owned.
        //If it has not, I add it to the owend cards list
        AbilityCardEnum[] potions =
        {
            (AbilityCardEnum.SmallEp),(AbilityCardEnum.SmallHp),(AbilityCardEnum.SmallMp),
            (AbilityCardEnum.MediumEp),(AbilityCardEnum.MediumHp),(AbilityCardEnum.MediumMp),
            (AbilityCardEnum.BigEp),(AbilityCardEnum.BigHp),(AbilityCardEnum.BigMp),
            (AbilityCardEnum.Antidote),(AbilityCardEnum.AntiFire),(AbilityCardEnum.AntiCold)
        };

        for (int i = 0; i < potions.Length; i++)
        {
            // Find returns null only when no owned card has this enum, so each missing potion is
            // added once and a potion already held keeps its level and quantity.
            if(listOfOwnedCards.Find(data => data.AbilityCardEnum == potions[i]) != null)continue;

            listOfOwnedCards.Add(new AbilityCardInstanceData(potions[i])
            {
                CardLevel = 1,
                EquippedQuantity = 0
            });

        }


    }


    void Start()
    {
        UtilitiesGen.CallMethod(.4f, System.GC.Collect);

        // The inn data file is loaded before the inn data reference is requested on the next line,
        // so the flags read below come from that file.
        Package.EventManager.EventManager.Invoke<GameDataFileName>(Topic.LoadSpecificGameData, GameDataFileName.InnData);

        var innData = Package.EventManager.EventManager.Invoke<InnData>(Topic.InnDataReferenceRequest);

        if (innData.TutorialFerrymanIsCompleted == true)
        {
            Package.EventManager.EventManager.Invoke<UnityEngine.AudioSource>(SoundManagerTopics.GetMusicSourceRequest).mute = !Package.EventManager.EventManager.Invoke<PlayerData>(Topic.PlayerDataReferenceRequest).playerStats.SoundEnabled;
            Package.EventManager.EventManager.Invoke<UnityEngine.AudioSource>(SoundManagerTopics.GetEffectSourceRequest).mute = !Package.EventManager.EventManager.Invoke<PlayerData>(Topic.PlayerDataReferenceRequest).playerStats.SoundEnabled;

            if (!Package.EventManager.EventManager.Invoke<UnityEngine.AudioSource>(SoundManagerTopics.GetMusicSourceRequest).isPlaying)
            {
                UtilitiesGen.CallMethod(1.65f, delegate () 
                { 
                    // Random.Range with ints excludes the upper bound, so the clip name is
                    // InnMusic_1 or InnMusic_2.
                    Package.EventManager.EventManager.Invoke<UnityEngine.Coroutine,AudioClipName>(SoundManagerTopics.FadeInMusicRequest,UtilitiesGen.EnumConverterVariant<AudioClipName>("InnMusic_" + UnityEngine.Random.Range(1, 3)));
                });
            }


            var listOfOwnedCards = Package.EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).AbilityCardOwned;

            // Once Initialization has run, the list holds all twelve potions, so a count of
            // exactly 12 means no other card is owned. In that case spent points go back to the
            // free pool and the class cards are added; for example, 3 free and 4 spent become 7
            // free and 0 spent.
            if (listOfOwnedCards.Count == 12)
            {
                var pAbilities = Package.EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest);

                pAbilities.FreeAbilityPoints += pAbilities.SpentAbilityPoints;
                pAbilities.SpentAbilityPoints = 0;
                pAbilities.AbilityCardOwned.AddRange(Package.EventManager.EventManager.Invoke<AbilityCardInstanceData[],ClassWarriorRogueMage>(InnTopics.GetExtractedCardsRequest,
                    Package.EventManager.EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest).ClassChoice));
            }

            if (innData.FirstTutorialIsCompleted == true)
            {
                Package.EventManager.EventManager.Invoke<UnityEngine.Coroutine>(InnTopics.FadeInInnSceneRequest);

                Package.EventManager.EventManager.Invoke(ParticleVisibilityTopics.PlayParticle + ParticleName.Inn.ToString());
            }
            else
            {

                Package.EventManager.EventManager.Invoke<UnityEngine.Coroutine>(InnTopics.FadeInInnSceneRequest);
                Package.EventManager.EventManager.Invoke<UnityEngine.Coroutine>(InnTopics.StartFirstPartOfInnTutorialRequest);
            }

            return;
        }


        // Reached only when the ferryman tutorial flag is false, because the return above ends the
        // other path.
        Package.EventManager.EventManager.Invoke(InnTopics.StartTutorialFerrymanRequest);




    }






}
