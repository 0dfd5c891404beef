/*
 * Plays a list of audio clips from Resources one after another on the AudioSource attached to the
 * same object. PlaySounds resets the index and enables playback. On each Update, if the source is
 * idle, it loads the clip at the current index, plays it and advances the index. EndOfAllSound
 * becomes true once the source is idle and the index has passed the end of the list. StopAllSounds
 * forces that state by stopping audio and jumping the index to the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


    public class SoundPlayer : MonoBehaviour
    {
        public Text TraceTXT;
        AudioSource GeneralAudioSource;

        float CurrentAudioDuration;
        bool CanStartPlaySound;
        bool FinishAllSounds;
        private AudioClip Aclip;

        int counter;

        /// <summary>
        /// Holds the caller's list itself, because PlaySounds assigns the reference rather than
        /// copying the contents.
        /// </summary>
        List<string> PathesList = new List<string>();

        public bool EndOfAllSound;

        // Use this for initialization
        void Start()
        {
            CanStartPlaySound = false;
             counter = 0;
            GeneralAudioSource = gameObject.GetComponent<AudioSource>();
        }

        // Update is called once per frame
        void Update()
        {
        Debug.Log("FinishAllSounds: "+FinishAllSounds);

        if (CanStartPlaySound && counter<PathesList.Count && !GeneralAudioSource.isPlaying && !FinishAllSounds)
            {
                Trace("Try to load: " + PathesList[counter]);
                Aclip = (AudioClip)Resources.Load(PathesList[counter],typeof(AudioClip));

                // A path that does not resolve to an AudioClip is skipped: the index advances and
                // the next path is tried on the following frame.
                if(Aclip == null)
                {
                    counter++;
                    return;
                }
                Trace("Loading Sucsess");
                //load succsess
                GeneralAudioSource.clip = Aclip;
                GeneralAudioSource.Play();
                CurrentAudioDuration = Aclip.length;
                Trace("Call Duration: " + CurrentAudioDuration);
                counter++;
            }

        // With an empty list, counter 0 is already at or past Count 0, so EndOfAllSound is set on
        // the first idle frame.
        if (!GeneralAudioSource.isPlaying && counter>=PathesList.Count)
        {
                EndOfAllSound=true;
        }


    }

        public void PlaySounds(List<string> Pathes_List)
        {
        EndOfAllSound=false;
        PathesList = Pathes_List;

        Trace("Total Sound Count is: "+PathesList.Count);
        
        StartAllSoundsCase();
        }

        private void StartAllSoundsCase()
        {
            FinishAllSounds = false;
            CanStartPlaySound = true;
            counter = 0;
        }

        private void EndAllSoundsCase()
        {
            FinishAllSounds = true;
            CanStartPlaySound = false;
            if(PathesList!=null)
                counter = PathesList.Count;
        }

        /// <summary>
        /// The index is set to the end here, so the following Update reports EndOfAllSound as soon
        /// as the source is idle.
        /// </summary>
        public void StopAllSounds()
        {
            if (GeneralAudioSource.isPlaying)
            {
                GeneralAudioSource.Stop();
            }

            EndAllSoundsCase();
        }
        void Trace(string txt)
        {
            Debug.Log(txt);
            if (TraceTXT.text == "")
                TraceTXT.text = txt;
            else
                TraceTXT.text = TraceTXT.text + "\n" + txt;
        }
    }
