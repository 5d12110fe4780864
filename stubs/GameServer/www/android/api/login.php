{"result":0,"sign":"local"}
