{"result":0,"list":[]}
