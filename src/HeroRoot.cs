/*
 * StatusControlEntity wraps a movement speed behind a property and exposes PlayerForceShowUp and
 * Roll, whose bodies are empty; HeroRoot's Start creates one and drives it.
 */
using System;
using UnityEngine;

public class StatusControlEntity{
    private int movespeed;

    public StatusControlEntity(int ms){
        movespeed = ms;
    }

    public int MoveSpeed{
        get{return movespeed;}
        set{movespeed = value;}
    }

    public void PlayerForceShowUp(){
    }

    public void Roll(){
    }
}

public class HeroRoot{
    public StatusControlEntity statuscontrol;

    void Start(){

        statuscontrol = new StatusControlEntity(5);
        // The property overwrites the constructor's 5, leaving MoveSpeed at 10.
        statuscontrol.MoveSpeed = 10;
        statuscontrol.Roll();

        Tuple<int,string> tup1 = new Tuple<int,string>(1,"2");
    }
}
