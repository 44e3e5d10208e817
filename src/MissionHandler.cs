/*
 * Holds one shared list of per-round mission values with two independent cursors, one for the
 * player and one for the computer side. The list is filled either by the fixed-mode setters or by
 * readStageData, which reads the current stage's comma-separated line from the data/dartDB text
 * resource. readStageData also configures Game.Instance (darts, board, game type, round score) and
 * stores the star limits and default score here. A list must be set before any getter is used,
 * since it starts out null.
 */
using System;
using UnityEngine;

public class MissionHandler {

	/// <summary>
	/// Created on first access and shared by every caller afterwards.
	/// </summary>
	public static MissionHandler Instance
	{
		get
		{
			if( _instance == null ) {
				_instance = new MissionHandler();
			}

			return _instance;
		}

	}

	public int defaultScore
	{
		get
		{
			return _defaultScore;
		}
	}

	public int missionIndex
	{
		get
		{
			return _missionIndex;
		}

		set
		{
			_missionIndex = value;
		}
	}


	public int missionIndexCom
	{
		get
		{
			return _missionIndexCom;
		}

		set
		{
			_missionIndexCom = value;
		}
	}

    public void resetMissionIndex()
	{
		missionIndex = 0;
		missionIndexCom = 0;
	}



	/// <summary>
	/// Fills targets 1 to RTC_ROUND_LIMIT in order, so a limit of 3 gives {1,2,3}.
	/// </summary>
	public void setMissionRTC()
	{
		int count = GameInfo.RTC_ROUND_LIMIT;
		_missionList = new int[count];

		for( int idx = 0; idx < count; idx++ ) {
			_missionList[ idx ] = idx + 1;
		}

	}


	/// <summary>
	/// Copies the first HARF_IT_ROUND_LIMIT entries of HARF_IT_TARGET, one per round.
	/// </summary>
	public void setMissionHarfIt()
	{
		int count = GameInfo.HARF_IT_ROUND_LIMIT;
		_missionList = new int[count];
		
		for( int idx = 0; idx < count; idx++ ) {
			if ( idx < GameInfo.HARF_IT_ROUND_LIMIT )
				_missionList[ idx ] = GameInfo.HARF_IT_TARGET[idx];							
			else
				_missionList[ idx ] = 0;
		}
		
	}
	
	/// <summary>
	/// Copies the first CRIKET_ROUND_LIMIT entries of CRIKET_TARGET, one per round.
	/// </summary>
	public void setMissionCriket()
	{
		int count = GameInfo.CRIKET_ROUND_LIMIT;
		_missionList = new int[count];
		
		for( int idx = 0; idx < count; idx++ ) {
			if ( idx < GameInfo.CRIKET_ROUND_LIMIT )
				_missionList[ idx ] = GameInfo.CRIKET_TARGET[idx];			
			else
				_missionList[ idx ] = 0;
		}
		
	}

	/// <summary>
	/// Keeps the array reference itself, so later changes the caller makes to it show through here.
	/// </summary>
	public void setMission( int[] missionList )
	{
		_missionList = missionList;
	}


	public int getMissionCount()
	{
		return _missionList.Length;
	}

	public int getMissionInfo( int index )
	{
		return _missionList[ index];
	}

	public int getFirstMission()
	{
		return _missionList[ 0 ];
	}

	public int getLastMission()
	{
		int index = _missionList.Length - 1;
		return _missionList[index];
	}

	/// <summary>
	/// The index is incremented before reading, so after resetMissionIndex the first call returns
	/// entry 1 and entry 0 must come from getFirstMission. With 3 entries, the third call returns 0
	/// because the index has run past the end.
	/// </summary>
	public int getNextMission()
	{
		missionIndex++;

		if( _missionList.Length > missionIndex ) {
			return _missionList[ missionIndex ];
		}

		return 0;
	}

	/// <summary>
	/// Works like getNextMission but uses its own cursor, so both sides can step through the same
	/// list independently.
	/// </summary>
	public int getNextMissionCom()
	{
		missionIndexCom++;
		if( _missionList.Length > missionIndexCom ) {
			return _missionList[ missionIndexCom ];
		}
		
		return 0;
	}


	public void readStageData()
	{
		int stage = PlayerInfo.Instance.currentStage;
		string result = readData( stage );

		if ( string.IsNullOrEmpty( result) )
			return;

		// Fields in order: id, max darts, 3-star and 2-star limits, board type, three actions,
		// block, game type, default score, then eight mission values in fields 11 to 18.
		string[] lineText = result.Split( ',' );

		int stageId = int.Parse( lineText[0] );
		int maxDart = int.Parse( lineText[1] );

		int star3 = int.Parse( lineText[2] );
		int star2 = int.Parse( lineText[3] );
		int boardType = int.Parse( lineText[4] );

		int action1 = int.Parse( lineText[5] );
		int action2 = int.Parse( lineText[6] );
		int action3 = int.Parse( lineText[7] );

		int block = int.Parse( lineText[8] );
		int gametype = int.Parse( lineText[9] );


		int defaultScore = int.Parse( lineText[10] );

		int[] missionList = new int[ 8 ];



		for( int index = 0; index < missionList.Length; index++ ) {
			missionList[ index ] = int.Parse( lineText[ 11 + index] );
		}


		// Counts only the leading nonzero values, so {5,3,0,7,…} gives 2 and everything from the
		// first zero on is dropped.
		int missionCount = 0;
		for ( int index = 0; index < missionList.Length; index++)
		{
			if ( missionList[index] != 0 )
				missionCount = index+1;
			else
				break;
		}


		Game.Instance.maxDart = maxDart;
		star3limit = star3;
		star2limit = star2;

		Game.Instance.setBoardType( boardType );
		Game.Instance.setBoardAction( action1, action2, action3 );

		Game.Instance.setBoardBlock( block );

		// 0 is count up, 2 is zero-one starting from the default score, 3 and 4 are their own
		// modes, and 1 or any other value is round the clock with missionList[0] as the first
		// target.
		switch ( gametype )
		{
			case 0:
				Game.Instance.gameType = Game.GameType.COUNT_UP;
				break;
			default:
			{
				Game.Instance.gameType = Game.GameType.ROUND_THE_CLOCK;
				Game.Instance.setRoundScore( 0, 0, missionList[0] );
				Game.Instance.setTargetNumber(0, missionList[0]);
			}
			break;
			case 2:
			{
				Game.Instance.gameType = Game.GameType.ZERO_ONE_STAGE;
				Game.Instance.setRoundScore( 0, 0, defaultScore );
			}
			break;
			case 3:
				Game.Instance.gameType = Game.GameType.HARF_IT;
				break;
			case 4:
				Game.Instance.gameType = Game.GameType.CRICKET;
				break;
		}

		_defaultScore = defaultScore;

		// This trimmed copy becomes the mission list.
		int[] list = new int[ missionCount ];

		for ( int index = 0; index < missionCount; index++ )
		{
			list[ index ] = missionList[ index ];
		}
		setMission( list );
	}

	public int star3limit
	{
		get
		{
			return _star3limit;
		}
		set
		{
			_star3limit = value;
		}
	}

	public int star2limit
	{
		get
		{
			return _star2limit;
		}
		set
		{
			_star2limit = value;
		}
	}


	/// <summary>
	/// Levels count from 1, so level 1 reads the first line of the resource; null is returned if
	/// the resource can't be loaded.
	/// </summary>
	private string readData( int level )
	{
		TextAsset textAsset = (TextAsset) Resources.Load( "data/dartDB", typeof(TextAsset));
		
		
		if ( textAsset == null )
			return null;
		
		string result = textAsset.text;
		
		string[] lineList = result.Split('\n');
		
		if ( lineList.Length <= 0 )
			return null;
		
		return lineList[ level-1 ];
	}
	
	private static MissionHandler _instance = null;
	int _missionIndex = 0;
	int _missionIndexCom = 0;
	int[] _missionList = null;
	int _star3limit = 0;
	int _star2limit = 0;

	/// <summary>
	/// Stays at 301 until readStageData replaces it.
	/// </summary>
	int _defaultScore = 301;
}
