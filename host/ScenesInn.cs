using System.Collections.Generic;
using Package.EventManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Build index 4: the Inn hub, with the first-run ferryman intro and class choice, the Inn
        /// tutorial, the innkeeper, credits, logout and quit, and the buttons to the other scenes.
        /// </summary>
        static void Inn()
        {
            MainCamera();
            GameObject canvas = Canvas();
            UiRepo(canvas);
            canvas.AddComponent<ManagerInnUi>();
            SwitchSceneSmooth(canvas);
            Add<ManagerInn_Database>();
            ManagerInn_Scene scene = Add<ManagerInn_Scene>("InnScene", canvas);
            scene.repo = scene.gameObject.AddComponent<RepoInn_Scene>();
            // The inn view that src fades and the credits slide, with the hub's buttons on it: a canvas of its own, whose
            // group also takes Enable/DisableUiInteractions.
            GameObject innCanvas = Obj("Canvas");
            innCanvas.AddComponent<Canvas>();
            scene.repo.innCanvasGroup = Hidden(innCanvas);
            Set(innCanvas.AddComponent<ManagerInnUi>(), "repoUi", UiRepo(innCanvas));
            ManagerInn_Parchment parchment = Add<ManagerInn_Parchment>("Parchment", canvas);
            parchment.repo = parchment.gameObject.AddComponent<RepoInn_Parchment>();
            Pair<Repo_Tutorial, Manager_Tutorial>("Tutorial", canvas);
            GameObject hand = Obj("Hand", canvas);
            hand.AddComponent<RepoInn_Hand>();
            hand.AddComponent<ManagerInn_Hand>();

            ManagerInn_Innkeeper innkeeper = Add<ManagerInn_Innkeeper>("Innkeeper", canvas);
            innkeeper.repo = innkeeper.gameObject.AddComponent<RepoInn_Innkeeper>();
            innkeeper.repo.canvasGroup = Hidden(innkeeper.gameObject);
            // One button each, shared by the managers that listen to it, as the scene wires them; the arrow belongs to the
            // innkeeper panel and goes with it.
            Button arrowButton = Add<Button>("ArrowButton", innkeeper.gameObject);
            Button innkeeperButton = Add<Button>("InnkeeperButton", innCanvas);
            Button dungeonChooseButton = SwitchButton("ToDungeonChoose", innCanvas, SceneName.DungeonChoose);
            SwitchButton("ToDeckBuilder", innCanvas, SceneName.DeckBuilder);
            SwitchButton("ToInventoryShop", innCanvas, SceneName.InventoryShop);

            RepoInn_Arrow arrowRepo = arrowButton.gameObject.AddComponent<RepoInn_Arrow>();
            arrowRepo.arrowButton = arrowButton;
            arrowRepo.arrowCanvasGroup = Hidden(arrowButton.gameObject);
            arrowButton.gameObject.AddComponent<ManagerInn_Arrow>();
            innkeeperButton.gameObject.AddComponent<ManagerInn_InnkeeperButton>();

            ManagerInn_Class classes = Add<ManagerInn_Class>("ClassChoice", canvas);
            RepoInn_Class classRepo = classes.gameObject.AddComponent<RepoInn_Class>();
            classes.repo = classRepo;
            classRepo.classesCanvasGroup = classes.gameObject.AddComponent<CanvasGroup>();
            classRepo.warriorButton = ClassButton("WarriorButton", classes, ClassWarriorRogueMage.Warrior);
            classRepo.rogueButton = ClassButton("RogueButton", classes, ClassWarriorRogueMage.Rogue);
            classRepo.mageButton = ClassButton("MageButton", classes, ClassWarriorRogueMage.Mage);
            ManagerInn_ExtractedCards extracted = Add<ManagerInn_ExtractedCards>("ExtractedCards", canvas);
            extracted.repo = extracted.gameObject.AddComponent<RepoInn_ExtractedCards>();
            extracted.repo.extractedCard_1 = CardSlot("Card1", extracted.gameObject);
            extracted.repo.extractedCard_2 = CardSlot("Card2", extracted.gameObject);
            extracted.repo.extractedCard_3 = CardSlot("Card3", extracted.gameObject);
            extracted.warriorCards = StarterCards(ClassWarriorRogueMage.Warrior);
            extracted.rogueCards = StarterCards(ClassWarriorRogueMage.Rogue);
            extracted.mageCards = StarterCards(ClassWarriorRogueMage.Mage);
            ManagerInn_Continue next = Add<ManagerInn_Continue>("Continue", canvas);
            next.repo = next.gameObject.AddComponent<RepoInn_Continue>();
            next.repo.canvasGroup = next.gameObject.AddComponent<CanvasGroup>();
            next.repo.button = Add<Button>("button", next.gameObject);
            Add<ManagerInn_Title>("Title", canvas);
            Obj("Background", canvas).AddComponent<SetSizeBasedOnRatio>().ratio = 2f;
            ManagerInn_TutorialFerryman ferryman = Add<ManagerInn_TutorialFerryman>("TutorialFerryman", canvas);
            RepoInn_TutorialFerryman ferrymanRepo = ferryman.gameObject.AddComponent<RepoInn_TutorialFerryman>();
            ferryman.repo = ferrymanRepo;
            ferrymanRepo.settings = new RepoInn_TutorialFerryman.SettingsInnTutorial { timeFromCharAndOther = 0.02f, waitTimeBetweenDialogues = 0.5f };
            GameObject tutorials = Obj("InnTutorials", canvas);
            RepoInn_Tutorials tutorialsRepo = tutorials.AddComponent<RepoInn_Tutorials>();
            tutorialsRepo.innkeeperButton = innkeeperButton;
            tutorialsRepo.arrowButton = arrowButton;
            tutorialsRepo.dungeonChooseButton = dungeonChooseButton;
            tutorials.AddComponent<ManagerInn_Tutorials>();

            GameObject audio = Obj("AudioButton", canvas);
            audio.AddComponent<Image>();
            audio.AddComponent<Button>();
            audio.AddComponent<ManagerInn_Audio>();
            // The credits panel opens from a button of its own and closes from its Close button or
            // Escape, as the inspector wires them; the credits button slides the inn view.
            ManagerInn_CreditsPanel credits = Add<ManagerInn_CreditsPanel>("CreditsPanel", canvas);
            credits.canvasGroup = Hidden(credits.gameObject);
            TopicButton("Close", credits.gameObject, CreditsTopics.FadeOutCreditsPanel.ToString());
            TopicButton("CreditsPanelButton", canvas, CreditsTopics.FadeInCreditsPanel.ToString());
            CreditsButton creditsButton = Obj("CreditsButton", canvas).AddComponent<Button>().gameObject.AddComponent<CreditsButton>();
            Set(creditsButton, "innCanvas", scene.repo.innCanvasGroup);
            Add<ErrorFeedbackManager_Inn>("ErrorFeedback", canvas);
            GameObject tutorialGame = Obj("TutorialGame", canvas);
            tutorialGame.AddComponent<Repo_TutorialGame>().globalCanvasGroup = tutorialGame.AddComponent<CanvasGroup>();
            tutorialGame.AddComponent<Manager_TutorialGame>();
            Add<Manager_TutorialGameImage>("TutorialGameImage", tutorialGame);
            for (int i = 0; i < 2; i++)
            {
                GameObject mapButton = Obj("MapButton" + (i + 1), tutorialGame);
                mapButton.AddComponent<Image>();
                mapButton.AddComponent<Button>();
                Set(mapButton.AddComponent<Manager_TutorialGameButton>(), "visibleOnStart", i == 0);
            }
            TopicButton("TutorialGameButton", canvas, TutorialGame_Topics.FadeInTutorialGamePanel.ToString());
            Set(Add<ParticleVisibilityManager>("Particles"), "particleName", ParticleName.Inn);
            Obj("ParticleButton", canvas).AddComponent<Button>().gameObject.AddComponent<ParticleVisibilityButton>();
            Hidden(Obj("BossSlides", canvas)).gameObject.AddComponent<ManagerDungeonGame_BossSlides>();
            Escape(SceneName.Inn);
            Add<MainManagerInn>();
        }

        /// <summary>
        /// A hub button that loads a scene (ManagerSwitchSceneButton with its own repo); returns its
        /// Button.
        /// </summary>
        static Button SwitchButton(string _name, GameObject _parent, SceneName _scene, LoadSceneMode _mode = LoadSceneMode.Single)
        {
            GameObject go = Obj(_name, _parent);
            Button button = go.AddComponent<Button>();
            RepoSwitchSceneButton repo = go.AddComponent<RepoSwitchSceneButton>();
            repo.button = button;
            ManagerSwitchSceneButton manager = go.AddComponent<ManagerSwitchSceneButton>();
            Set(manager, "repoSwitchSceneButton", repo);
            Set(manager, "whereToSwitch", _scene);
            Set(manager, "sceneModeType", _mode);
            return button;
        }

        /// <summary>
        /// A class button of the class panel; the inspector wires its click to SaveChoice.
        /// </summary>
        static Button ClassButton(string _name, ManagerInn_Class _manager, ClassWarriorRogueMage _class)
        {
            Button button = Add<Button>(_name, _manager.gameObject);
            button.onClick.AddListener(() => _manager.SaveChoice((int)_class));
            return button;
        }

        /// <summary>
        /// A starter-card slot of the class panel: the card goes under it and its canvas group fades
        /// it; hidden until a class is picked.
        /// </summary>
        static RepoInn_ExtractedCards.ComponentsCards CardSlot(string _name, GameObject _parent)
        {
            GameObject slot = Obj(_name, _parent);
            return new RepoInn_ExtractedCards.ComponentsCards { rect = slot.AddComponent<RectTransform>(), canvasGroup = Hidden(slot) };
        }

        /// <summary>
        /// The three starter cards of a class: the first three of that class's ability card prefabs,
        /// from the persistent asset keeper. Empty when the Inn is booted without it.
        /// </summary>
        static GameObject[] StarterCards(ClassWarriorRogueMage _class)
        {
            List<GameObject> cards = EventManager.Invoke<List<GameObject>, ClassWarriorRogueMage>(Topic.PlayerAbilityCardsListRequest, _class);
            if (cards == null)
            {
                return new GameObject[0];
            }
            return cards.GetRange(0, Mathf.Min(3, cards.Count)).ToArray();
        }
    }
}
