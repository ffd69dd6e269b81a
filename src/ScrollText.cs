/*
 * Fetches a text feed once at start and shows it in a tk2d text mesh. The text scrolls left toward
 * an x offset scaled from its length and jumps back to its start once it arrives. The mesh shows
 * only while the menu's MainMenuOn flag is set.
 */
using UnityEngine;
using System.Collections;


    public class ScrollText : MonoBehaviour
    {
        public Vector3 startPos;
        public Vector3 endPos;
        public float speed = 55;
        public float Lenght;
        public GameObject MainMenu;
        public bool MainMenuOn;

        void Start()
        {
            MainMenuOn = MainMenu.GetComponent<TwoDMenuControl>().MainMenuOn;
            startPos = transform.position;
            StartCoroutine(Check());
        }

        IEnumerator Check()
        {
            WWW w = new WWW("http://www.game-news.example/feed/news.txt");
            yield return w;
            // On a failed request the text is cleared and Lenght stays at its current value.
            if (w.error != null)
            {
                gameObject.GetComponent<tk2dTextMesh>().text = "";
                gameObject.GetComponent<tk2dTextMesh>().Commit();
            }
            else
            {
                // Short texts get more distance per character: 100 characters give 320, 400 give
                // 880, and the sign is then flipped so the end lies to the left.
                if (w.text.Length < 300)
                {
                    Lenght = w.text.Length*3.2f;
                }
                else
                {
                    Lenght = w.text.Length*2.2f;
                }

                Lenght = -Lenght;
                gameObject.GetComponent<tk2dTextMesh>().text = w.text;
                gameObject.GetComponent<tk2dTextMesh>().Commit();
            }

            endPos = new Vector3(Lenght, transform.position.y, transform.position.z);
        }

        void Update()
        {
            MainMenuOn = MainMenu.GetComponent<TwoDMenuControl>().MainMenuOn;


            if (MainMenuOn)
            {
                gameObject.GetComponent<MeshRenderer>().enabled = true;
            }
            else
                gameObject.GetComponent<MeshRenderer>().enabled = false;



             // MoveTowards never overshoots, so the position does land exactly on endPos and the
             // reset branch runs, moving 55 units a second by default.
             if (transform.position != endPos)
            {
                float step = speed*Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, endPos, step);
            }
            else
            {
                // Once the end is reached, it jumps back to where it started.
                transform.position = startPos;
            }
           
        }
    }
