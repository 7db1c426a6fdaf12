/*
 * A Bmob table row holding score, saveDate and playerName. readFields and write each call the base
 * class first, then map the three properties to keys of the same names.
 */
using System;
using cn.bmob.io;
using cn.bmob.api;

public class PlayerDatetable : BmobTable {
    private Bmob _bmob;
	
    public BmobDouble score {set;get;}
    public string saveDate {set;get;}
    public string playerName {set;get;}
    public override void readFields (BmobInput input){
        base.readFields (input);
		// The key strings here must match those in write, or values will not round-trip.
		score = input.getDouble("score");
		saveDate = input.getString("saveDate");
		playerName = input.getString("playerName");
    }

    public override void write (BmobOutput output, Boolean all){
        base.write (output,all);
		output.Put("score",score);
		output.Put("saveDate",saveDate);
		output.Put("playerName",playerName);
   }
}
