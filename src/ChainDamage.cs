using UnityEngine;


public class ChainDamage : DamageBase  
{
 	public GameObject ChainObject;
	public int NumberChain = 5;
	public int Distance = 100;
	public float Direction = 0.5f;
 	

	void Start() 
	{
		//  Get List Object Target
		int _countspawn = 0;
		for(int _i = 0; _i < TargetTag.Length; _i++)
		{ 
			if(GameObject.FindGameObjectsWithTag(TargetTag[_i]).Length > 0)
			{
				GameObject[] _ObjectTarget = GameObject.FindGameObjectsWithTag(TargetTag[_i]);
				// This bound only shrinks, so each later hit must be nearer than the last one in
				// range.
				float _minDistance = Distance;
				for(int _j = 0; _j < _ObjectTarget.Length; _j++)
				{
				 	if(_ObjectTarget[_j] != null)
				 	{
						 // A fighter's tag is on its rig root, which stays where it was spawned while its body walks.
						 BaseRootManager _root = _ObjectTarget[_j].GetComponent<BaseRootManager>();
						 if(_root && _root.m_CharacterMain) _ObjectTarget[_j] = _root.m_CharacterMain.gameObject;
						 Vector3 _targetDir = (_ObjectTarget[_j].transform.position - transform.position).normalized;
						 // Both vectors are unit length, so the dot product is the cosine of the
						 // angle off forward. At 0.5, targets up to 60 degrees off forward count.
						 float _dotValue = Vector3.Dot(_targetDir, transform.forward);
						 float _CurrrentDist = Vector3.Distance(_ObjectTarget[_j].transform.position, transform.position);
						 if(_CurrrentDist < _minDistance) //Find Nearest Target
						 {
							if(_dotValue >= Direction)
							{ 
								// The spawn count is shared across all tags.
								if(ChainObject && _countspawn <= NumberChain)
								{
									GameObject ObjectTemp = (GameObject)Instantiate(ChainObject, transform.position, transform.rotation);
									Quaternion lookRotation = Quaternion.LookRotation(_ObjectTarget[_j].transform.position - ObjectTemp.transform.position);	
									// Each ray takes the chain's sides, so it spares the ones the chain spares.
									DamageBase chainDB = ObjectTemp.GetComponent<DamageBase>();
									if(chainDB) { chainDB.TargetTag = TargetTag; chainDB.IgnoreTag = IgnoreTag; }
									ObjectTemp.transform.rotation = lookRotation;
									_countspawn++;
								}
							} 
								// The bound shrinks even when the target lies outside the forward
								// cone.
								_minDistance = _CurrrentDist;
						 }
				 	}
				}  
			} 
		} 
	}
}
