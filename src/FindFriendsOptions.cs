/*
 * Packs three friend-search switches into a bit mask: CreatedOnGs is 1, Visible is 2 and Open is
 * 4, so Visible plus Open gives 6.
 */
using NCMB.Internal;
using NCMB;
using MiniJSON;
using UnityEngine.Networking;

/**
* Find Friends Configuration.
*/
public class FindFriendsOptions {
	public bool CreatedOnGs;
	public bool Visible;
	public bool Open;

	internal int ToIntFlags()
	{
		int flags = 0;

		if(CreatedOnGs)
		{
			flags |= 0x01;
		}
		if(Visible)
		{
			flags |= 0x02;
		}
		if(Open)
		{
			flags |= 0x04;
		}

		return flags;
	}
}
