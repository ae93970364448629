/*
 * Draws the database's entries as three overlaid 24-column text grids. Entries whose index 4
 * equals true get red blocks, other entries get blue shading, and a yellow block marks the true
 * entry whose position equals the last movie watched. Enabling marks the display dirty, and Update
 * then redraws it once.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[Serializable]
public class FragmentManager : MonoBehaviour
{
	public Text myText_R;
	public Text myText_B;
	public Text myText_Y;
	public NewUIDatabase myDB;
	public bool dirty;
	public bool alreadyRefreshedThisFrame;

	public void Start()
	{
	}

	public void OnEnable()
	{
		this.dirty = true;
	}

	public void Update()
	{
		// Cleared at the start of each Update, so direct calls to the public RefreshContent redraw
		// at most once until the next Update.
		this.alreadyRefreshedThisFrame = false;
		if (this.dirty)
		{
			this.RefreshContent();
			this.dirty = false;
		}
	}

	public void RefreshContent()
	{
		if (!this.alreadyRefreshedThisFrame)
		{
			this.alreadyRefreshedThisFrame = true;
			// The strings start null; appending to null gives just the appended text, and an empty
			// list leaves all three texts null.
			string redText = null;
			string blueText = null;
			string yellowText = null;
			int s = 0;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator((object)this.myDB.dataUID);
			while (enumerator.MoveNext())
			{
				object obj = enumerator.Current;
				if (!(obj is ArrayList))
				{
					obj = RuntimeServices.Coerce(obj, typeof(ArrayList));
				}

				ArrayList entry = ((ArrayList)obj);
				if (RuntimeServices.EqualityOperator(entry[4], true))
				{
					redText += "█";
					blueText += " ";
					if (s == this.myDB.lastMovieWatched)
					{
						yellowText += "█";
					}
					else
					{
						yellowText += " ";
					}
				}
				else
				{
					redText += " ";
					blueText += "▒";
					yellowText += " ";
				}

				s++;
				// The count is taken after the increment, so a line break follows entries 24, 48
				// and so on; before the increment, s is the zero-based index compared with
				// lastMovieWatched.
				if (s % 24 == 0)
				{
					redText += "\n";
					blueText += "\n";
					yellowText += "\n";
				}
			}

			this.myText_R.text = redText;
			this.myText_B.text = blueText;
			this.myText_Y.text = yellowText;
		}
	}

	public void Main()
	{
	}
}
