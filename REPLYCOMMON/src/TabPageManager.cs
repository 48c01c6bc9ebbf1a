/*
 * Shows and hides tab pages by rebuilding the TabControl's page list from a snapshot taken in the
 * constructor, keeping the original order.
 */
using System.Windows.Forms;

namespace REPLYCOMMON
{
	public class TabPageManager
	{
		private TabPageInfo[]	_tabPageInfos;
		private TabControl		_tabControl;

		public TabPageManager(TabControl crl)
		{
			_tabControl		= crl;
			_tabPageInfos	= new TabPageInfo[_tabControl.TabPages.Count];
				
			for(int	i = 0; i < _tabControl.TabPages.Count; i++)
			{
				_tabPageInfos[i] = new TabPageInfo(_tabControl.TabPages[i], true);
			}
		}

		/// <summary>
		/// index is a position in that snapshot, not among the pages now shown. A page added to the
		/// control later is dropped by the next rebuild, and an index outside the snapshot throws.
		/// </summary>
		public void ChangeTabPageVisible(int index, bool v)
		{
			if(_tabPageInfos[index].Visible == v)
			{
				return;
			}

			_tabPageInfos[index].Visible = v;

			_tabControl.SuspendLayout();

			_tabControl.TabPages.Clear();

			for(int	i = 0; i < _tabPageInfos.Length; i++)
			{
				if(_tabPageInfos[i].Visible)
				{
					_tabControl.TabPages.Add(_tabPageInfos[i].TabPage);
				}
			}

			_tabControl.ResumeLayout();
		}

		class TabPageInfo
		{
			public TabPage		TabPage;
			public bool			Visible;

			public TabPageInfo(TabPage page, bool v)
			{
				TabPage	= page;
				Visible	= v;
			}
		}
	}
}
