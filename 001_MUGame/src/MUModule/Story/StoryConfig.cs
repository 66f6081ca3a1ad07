using UnityEngine;

namespace MUModule.Story
{
    /// <summary>
    /// What to play: the story's JSON asset (StoryName + ".json") and its serial number. The game
    /// derives its own options from it.
    /// </summary>
    public class StoryConfig
    {
        public const string STORY_FILE_EXTENSION = ".json";

        public string StoryName
        {
            get;
            set;
        }

        public int StorySN
        {
            get;
            set;
        }

        private bool _hasCameraFinalState;
        private Vector3 _cameraFinalPosition;
        private Vector3 _cameraFinalEulerAngles;

        public StoryConfig()
        {
            StoryName = string.Empty;
        }

        public string StoryAssetName
        {
            get { return StoryName + STORY_FILE_EXTENSION; }
        }

        /// <summary>
        /// Applied when a story ends by playing out or by a skip; the game decides where its
        /// camera control goes.
        /// </summary>
        public virtual void SetCameraControlToFinalState()
        {
        }

        /// <summary>
        /// The camera's position and rotation when the last play of this config ended; false until
        /// a play has ended.
        /// </summary>
        public bool GetCameraFinalState(out Vector3 position, out Vector3 eulerAngles)
        {
            position = _cameraFinalPosition;
            eulerAngles = _cameraFinalEulerAngles;
            return _hasCameraFinalState;
        }

        internal void SetCameraFinalState(Vector3 position, Vector3 eulerAngles)
        {
            _cameraFinalPosition = position;
            _cameraFinalEulerAngles = eulerAngles;
            _hasCameraFinalState = true;
        }
    }
}
