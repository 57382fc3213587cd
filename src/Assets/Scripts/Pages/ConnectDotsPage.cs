/*
 * The connect-the-dots game page. On arrival it takes the category from GamePageNavigationArgs, or
 * the first category, and rebuilds that category's task list from the JSON resource. It then picks
 * a caption strategy from the options and shows the first task. Next, Prev and category changes
 * all follow one order: FinishCurrentTask clears and unloads the drawer, then the index or list
 * changes, then ShowTask initialises, preloads and draws. Clicking a dot hides Prev, Next and Home
 * and suspends the base Update until the puzzle finishes or Escape is pressed mid-puzzle.
 */
using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Input;
using Assets.Pages;
using Assets.Scripts.Global;
using Assets.Scripts.Models;
using Boomlagoon.JSON;
using UnityEngine;
using Application = Assets.FenvilorLib.Unity3D.Application.ApplicationBase;

namespace Assets.Scripts.Pages
{
    public class ConnectDotsPage : FenvilorLib.Unity3D.Pages.GamePageBase
    {
        private CycleListManager<TaskModel> _gameTaskListManager;
        private readonly List<TaskModel> _gameTasksList = new List<TaskModel>();
        public PointerManipulationReporter PointerManipulationReporter;
        public CategoriesPanel CategoriesPanel;
        public GameTaskDrawer GameTaskDrawer;
        public GameObject HomeButton;

        private CategoryModel _currentCategoryModel;
        private ICaptionStrategy _dotsCaptionStrategy;
        private OptionsProvider _options;

        private bool NavigationEnable { get; set; }

        protected override void Awake()
        {
            NavigationEnable = true;
            // A category picked in the panel restarts at that category's first task. It keeps the
            // caption strategy chosen on the last arrival.
            CategoriesPanel.ChangeCategoryEvent += model =>
                {
                    FlurryAgent.Instance.logEvent("category_selected_from_game_" + model.InternalName);
                    _currentCategoryModel = model;
                    FinishCurrentTask();
                    InitTasksFromCurrentCategory();
                    ShowTask();
                };
            GameTaskDrawer.DotClickedEvent += DisableNavigation;
            GameTaskDrawer.PuzzleFinishedCompletelyEvent += EnableNavigation;
            if (PointerManipulationReporter == null)
            {
                Debug.LogError("Can not find PointerManipulationReporter.");
            }
            else
            {
                PointerManipulationReporter.Manipulated += OnPointerManipulation;
            }
            base.Awake();
        }

        protected override void Update()
        {
            // While navigation is disabled, the base page's per-frame handling is skipped
            // entirely.
            if (NavigationEnable)
            {
                base.Update();
            }
            else
            {
                // Escape restores navigation only while a puzzle is in process.
                if (Input.GetKeyDown(KeyCode.Escape) && GameTaskDrawer.PuzzleInProcess)
                {
                    EnableNavigation();
                }
            }
        }

        private void CreateTasksListfForCurrentCategory()
        {
            // The resource is parsed again on every category change. Every entry whose "category"
            // matches adds its objects, so entries that share a name are merged.
            var gameTasksJsonObject = Resources.Load<TextAsset>("dots_1250x750");
            var gameTasksJson = JSONArray.Parse(gameTasksJsonObject.text);
            _gameTasksList.Clear();
            foreach (var category in gameTasksJson)
            {
                if (category.Obj.GetString("category") != _currentCategoryModel.InternalName)
                {
                    continue;
                }

                var gameTasksForCurrentCategoryJson = category.Obj.GetArray("objects");
                _gameTasksList.AddRange(GetGameTasksFromJson(gameTasksForCurrentCategoryJson));
            }

            // The index starts at 0, so a rebuilt list always begins with its first task.
            _gameTaskListManager = new CycleListManager<TaskModel>(_gameTasksList, 0);
        }

        private List<TaskModel> GetGameTasksFromJson(JSONArray gameTasksJson)
        {
            var tasks = new List<TaskModel>();
            foreach (var taskObject in gameTasksJson)
            {
                // Each task reads the "bg", "name" and "dots" keys of its object.
                var backgroundName = taskObject.Obj.GetString("bg");
                var thingName = taskObject.Obj.GetString("name");
                var dots = taskObject.Obj.GetArray("dots");
                tasks.Add(new TaskModel(backgroundName, thingName, dots));
            }
            return tasks;
        }

        public override void NextTask()
        {
            FinishCurrentTask();
            GoToNextTask();
            ShowTask();
            Debug.Log("Task number " + _gameTaskListManager.Index + " " + _gameTaskListManager.CurrentEntry.ThingName + " (" + _currentCategoryModel);
        }

        private void GoToNextTask()
        {
            _gameTaskListManager.Index++;
        }

        public override void PrevTask()
        {
            FinishCurrentTask();
            GoToPrevTask();
            ShowTask();
            Debug.Log("Task number " + _gameTaskListManager.Index + " " + _gameTaskListManager.CurrentEntry.ThingName + " (" + _currentCategoryModel);
        }

        private void GoToPrevTask()
        {
            _gameTaskListManager.Index--;
        }

        private void ShowTask()
        {
            // The drawer needs a task and a caption strategy before preloading and drawing, so
            // _dotsCaptionStrategy must already be set.
            GameTaskDrawer.InitWithTaskModel(_gameTaskListManager.CurrentEntry, _dotsCaptionStrategy);
            GameTaskDrawer.PreloadModels();
            GameTaskDrawer.DrawTask();
        }

        private void FinishCurrentTask() 
        {
            GameTaskDrawer.Clear();
            GameTaskDrawer.UnloadTask();
        }

        private void DisableNavigation()
        {
            PrevButton.SetActive(false);
            NextButton.SetActive(false);
            HomeButton.SetActive(false);
            NavigationEnable = false;
        }

        private void EnableNavigation()
        {
            PrevButton.SetActive(true);
            NextButton.SetActive(true);
            HomeButton.SetActive(true);
            NavigationEnable = true;
        }

        public override void OnNavigatedTo(object arg)
        {
            Debug.Log("ConnectDotsPage - OnNavigatedTo: OnNavigatedTo");
            var navigationArguments = arg as GamePageNavigationArgs;
            if (navigationArguments == null)
            {
                Debug.LogWarning("ConnectDotsPage - No category is passed. I'll taking the first category");
                // This fallback requires at least one category in the resource.
                _currentCategoryModel = CategoryModel.Categories[0];
            }
            else
            {
                _currentCategoryModel = navigationArguments.Category;
            }

            InitTasksFromCurrentCategory();
            // The strategy is rebuilt on each arrival, so caption option changes take effect the
            // next time the page is entered. It must run before ShowTask.
            ApplyingDotsCaptionStrategy();
            ShowTask();
            base.OnNavigatedTo(arg);
        }

        private void ApplyingDotsCaptionStrategy()
        {
            _options = ((OptionsProvider) Application.Options);

            if (_options.CaptionMode == OptionsProvider.EnumCaption.Numbers)
            {
                _dotsCaptionStrategy = new NumbersCaptionStrategy(
                    _options.SequenceMode.GetOffset(),
                    _options.SequenceMode.GetStep()
                    );
            }
            else
            {
                // The upper-case flag is true only for UpperCase. LowerCase gives false.
                _dotsCaptionStrategy = new LettersCaptionStrategy(_options.CaptionMode == OptionsProvider.EnumCaption.UpperCase);
            }
        }

        private void InitTasksFromCurrentCategory()
        {
            CreateTasksListfForCurrentCategory();
            CategoriesPanel.SelectIcon(_currentCategoryModel);
        }

        public override void OnNavigatedFrom()
        {
            Debug.Log("ConnectDotsPage - OnNavigatedFrom: OnNavigatedFrom");
            // The panel snaps closed, sounds stop, and the current task is unloaded before the
            // base handling runs.
            CategoriesPanel.MoveToInitPlace();
            Application.MediaPlayer.StopAllSounds();
            FinishCurrentTask();
            base.OnNavigatedFrom();
        }

        private void OnPointerManipulation(object sender, List<Pointer> points)
        {
            // Any manipulation of the board first closes an open panel.
            if (CategoriesPanel.IsOpened)
            {
                CategoriesPanel.CloseAnimation();
            }
            // Only the first pointer is passed to the drawer.
            GameTaskDrawer.PointerManipulationHandler(points[0]);
        }
    }
}
